namespace ConfigDTO
{
    public class GameConfigDTO
    {
        /// <summary>
        /// Waves between remove-ads popups; 0 turns the popup off.
        /// </summary>
        public int PopUpAdAfterDedicatedWaves;
    }
}
