// IItemView: marks a panel that shows and edits one account (the account editor's login panels).
internal interface IItemView
{
}
