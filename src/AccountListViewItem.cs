/*
 * Shows an Account as a list row, with its name in the first column and its security label in the
 * second, both rewritten each time the account is assigned.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Serialization;
using cylelin.lib;

namespace cylelin.ui
{
	[Serializable]
	public class AccountListViewItem : ListViewItem
	{
		protected AccountListViewItem(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		Account account;

		public Account Account
		{
			get
			{
				return account;
			}

			set
			{
				account = value;

				SubItems[0].Text = Account.Name;
                SubItems[1].Text = Account.SecurityLabel;
            }
		}

		public AccountListViewItem(Account account)
		{
			// Creates the second column first, since the Account setter writes SubItems[1].
			SubItems.Add("");

			Account = account;
			ImageIndex = 0;
		}
	}
}
