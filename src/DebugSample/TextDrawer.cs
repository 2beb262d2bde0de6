/*
 * Declares flag sets for text layout. Alignment has three horizontal bits and three vertical bits,
 * and its named combinations OR one of each, as in TopLeft = Top | Left. AppendNumberOptions holds
 * two independent number-format flags.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DebugSample
{
	[Flags]
	public enum Alignment
	{
		None = 0,
		Left = (1 << 0),	
		Right = (1 << 1),	
		HorizontalCenter = (1 << 2),
		
		Top = (1 << 3),		
		Bottom = (1 << 4),	
		VerticalCenter = (1 << 5),

		TopLeft = Top | Left,
		TopRight = Top | Right,
		TopCenter = Top | HorizontalCenter,

		BottomLeft = Bottom | Left,
		BottomRight = Bottom | Right,
		BottomCenter = Bottom | HorizontalCenter,
		
		CenterLeft = VerticalCenter | Left,
		CenterRight = VerticalCenter | Right,
		
		Center = VerticalCenter | HorizontalCenter,
	}

	[Flags]
	public enum AppendNumberOptions
	{
		None = 0,
		PositiveSign = (1 << 0),
		NumberGroup = (1 << 1),
	}
}
