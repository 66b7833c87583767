using System;

namespace ThemeGenerator.Code
{
	/// <summary>
	/// Raised by a project part when one of its values really changes; containers pass on the
	/// changed item as sender.
	/// </summary>
	public interface IModificationTracker
	{
		event EventHandler ModificationOccurred;
	}
}
