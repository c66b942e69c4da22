namespace Data
{
    public class Data
    {
        public static readonly Data Instance = new Data();

        public int levelNum
        {
            get { return PPController.GetItem(PPKeys.LevelNo); }
        }
    }
}
