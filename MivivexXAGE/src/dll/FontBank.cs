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
				var barr = new SpriteFont[fontlist.Count];
				fontlist.CopyTo(barr);
				return barr;
			}
			// Replacing Fonts gives the new fonts the tags in order; tags past the new font count
			// are dropped, so every tag still has a font.
			set
			{
				if (value == null) return;
				SpriteFont[] barr = (SpriteFont[])value;
				fontlist.Clear();
				foreach (SpriteFont b in barr)
				{
					fontlist.Add(b);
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
		/// Returns the font for the first tag matching ID exactly, or null when none matches.
		/// </summary>
		public SpriteFont GetFont(string ID)
		{
			SpriteFont[] cArray = new SpriteFont[fontlist.Count];
			fontlist.CopyTo(cArray);
			string[] sArray = new string[this.stringlist.Count];
			this.stringlist.CopyTo(sArray);
			int pos = 0;
			foreach (string store in sArray)
			{
				if (store == ID)
				{
					return cArray[pos];
				}
				pos++;
			}
			//store was not found in the store array, return a NULL value

			return null;
		}
	}
}
