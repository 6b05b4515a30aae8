/*
 * Declares the attribute that C# puts on extension methods, so LorritorHelper's UIThread methods
 * compile.
 */
using System;

namespace System.Runtime.CompilerServices{

	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Method)]
	public sealed class ExtensionAttribute : System.Attribute {}
}
