// Stand-in for Odin Inspector's attributes (an editor plug-in): inspector decorations, nothing at run time.
using System;

namespace Sirenix.OdinInspector
{
	public enum InfoMessageType { None, Info, Warning, Error }

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public sealed class InfoBoxAttribute : Attribute
	{
		public InfoBoxAttribute(string message, InfoMessageType type = InfoMessageType.Info) { }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ButtonAttribute : Attribute
	{
		public ButtonAttribute(string name = null) { }
	}
}
