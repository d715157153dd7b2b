using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Mivivex.XAGE.Global;

namespace Mivivex.XAGE.dll
{
	/// <summary>
	/// Fonts and their tags are kept in two parallel lists; the same index in each refers to one
	/// font.
	/// </summary>
	public class FontBank
	{

		List<SpriteFont> fontlist;
		List<string> stringlist;

		public FontBank()
		{
			this.fontlist = new List<SpriteFont>();
			this.stringlist = new List<string>();
		}

		public SpriteFont[] Fonts
		{
			get
			{
				var fonts = new SpriteFont[fontlist.Count];
				fontlist.CopyTo(fonts);
				return fonts;
			}
			// Replacing Fonts gives the new fonts the tags in order; tags past the new font count
			// are dropped, so every tag still has a font.
			set
			{
				if (value == null) return;
				fontlist.Clear();
				foreach (SpriteFont font in value)
				{
					fontlist.Add(font);
				}
				if (stringlist.Count > fontlist.Count)
					stringlist.RemoveRange(fontlist.Count, stringlist.Count - fontlist.Count);
			}
		}
		public void AddFont(string tag, SpriteFont item)
		{
			stringlist.Add(tag);
			fontlist.Add(item);
		}
		public void DeleteFont(int index)
		{
			fontlist.RemoveAt(index);
			stringlist.RemoveAt(index);
		}
		/// <summary>
		/// Returns the font for the first tag matching the given tag exactly, or null when none matches.
		/// </summary>
		public SpriteFont GetFont(string tag)
		{
			SpriteFont[] fonts = new SpriteFont[fontlist.Count];
			fontlist.CopyTo(fonts);
			string[] tags = new string[this.stringlist.Count];
			this.stringlist.CopyTo(tags);
			int index = 0;
			foreach (string fontTag in tags)
			{
				if (fontTag == tag)
				{
					return fonts[index];
				}
				index++;
			}
			//tag was not found in the tag array, return a NULL value

			return null;
		}
	}
}
