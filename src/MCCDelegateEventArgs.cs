/*
 * Declares event handler delegates in the standard sender-plus-arguments shape, each paired with
 * its own event arguments type.
 */
namespace BraleTra
{
	#region Delegates
	public delegate void BoolEventHandler(object sender,BoolEventArgs e);
	public delegate void ComboEventHandler(object sender,ComboEventArgs e);
	public delegate void CellHintEventHandler(object sender, CellHintEventArgs e);
	public delegate void ExchangeBarEventHandler(object sender, ExchangeBarEventArgs e);
	/// <summary>
	/// Pairs with MenuEventArgs rather than an ExchangeBar-named arguments type.
	/// </summary>
	public delegate void ExchangeBarMenuEventHandler(object sender, MenuEventArgs e);
	public delegate void AfterRowPostEventHandler(object sender, AfterRowPostEventArgs e);
	#endregion
}
