namespace Mivivex.XAGE.Global
{
    public interface IRegion
    {
        bool Enabled { get; set; }
        // The region's ID corresponding to the position of this region in the array of all regions in the game.
        int ID { get; }
        /// <summary>
        /// Light level applied to characters standing in the region.
        /// </summary>
        int LightLevel { get; set; }
        bool TintEnabled { get; }
        int TintBlue { get; }
        int TintGreen { get; }
        int TintRed { get; }
        /// <summary>
        /// Tint values apply only while TintEnabled is true.
        /// </summary>
        int TintSaturation { get; }

        void RunInteraction(int eventInt);
        /// <summary>
        /// Sets the region's tint in the given colour and amount.
        /// </summary>
        void Tint(int red, int green, int blue, int amount);
    }
}
