// Account: an account as AccountListViewItem lists it: its name and the label of how its credentials are kept.
namespace cylelin.lib
{
    public class Account
    {
        public string Name = string.Empty;
        public string SecurityLabel = string.Empty;
    }
}
