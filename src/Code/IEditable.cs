namespace ThemeGenerator.Code
{
	/// <summary>
	/// A value with an editor; Type names the editor template, e.g. "color" picks "colorTemplate".
	/// </summary>
	public interface IEditable
	{
		string Type { get; }
	}
}
