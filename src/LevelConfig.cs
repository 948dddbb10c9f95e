public class LevelConfig
{
	public static int total_level = 0;		// set by LevelData.init()
}
