/*
 * Offers sprite creation and editing calls with fixed results: each size, depth and graphic
 * property returns -1, SaveToFile returns -1, each static Create method returns null, and the
 * other instance methods do nothing with their arguments. Callers of any factory here get null
 * back and must handle it.
 */
#pragma warning disable 1591
namespace Awakener
{
	using Mivivex.XAGE.Global;
	
	public class DynamicSprite
	{
		/// <summary>
		/// SCR_NO_VALUE is the default for Rotate's width and height and for every
		/// CreateFromBackground argument, so leaving them out passes 31998.
		/// </summary>
		public const int SCR_NO_VALUE = 31998;

		public DynamicSprite() { }
		public int ColorDepth { get { return -1; } }
		public int Graphic { get { return -1; } }
		public int Height { get { return -1; } }
		public int Width { get { return -1; } }
		
		public void ChangeCanvasSize(int width, int height, int x, int y) { }
		public void CopyTransparencyMask(int fromSpriteSlot) { }
		public void Crop(int x, int y, int width, int height) { }
		public void Delete() { }
		public void Flip(eFlipDirection flipDirection) { }
		public void Resize(int width, int height) { }
		public void Rotate(int angle, int width = SCR_NO_VALUE, int height = SCR_NO_VALUE) { }
		public int SaveToFile(string filename) { return -1; }
		public void Tint(int red, int green, int blue, int saturation, int luminance) { }
		
		public static DynamicSprite Create(int width, int height, bool hasAlphaChannel = false) { return null; }
		public static DynamicSprite CreateFromBackground(int frame = SCR_NO_VALUE, int x = SCR_NO_VALUE, int y = SCR_NO_VALUE, int width = SCR_NO_VALUE, int height = SCR_NO_VALUE) { return null; }
		public static DynamicSprite CreateFromExistingSprite(int slot, bool preserveAlphaChannel = false) { return null; }
		public static DynamicSprite CreateFromFile(string filename) { return null; }
		public static DynamicSprite CreateFromSaveGame(int slot, int width, int height) { return null; }
		public static DynamicSprite CreateFromScreenShot(int width = 0, int height = 0) { return null; }
	} // end DynamicSprite
} // end Awakener
