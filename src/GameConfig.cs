public class GameConfig
{
	public const int ClassicMode = 0;
	public const int InfiniteMode = 1;
	public static int GameMode = ClassicMode;
	
	// the board: cols, rows and tile types
	public const int xNum = 8;
	public const int yNum = 8;
	public const int typeNum = 8;
	public const int tileWidth = 48;
	public const int tileHeigh = 48;
	public const int mapX = 0;
	public const int mapY = 0;
	
	public const float combtimer = 3f;			// seconds between links that raise the combo
	public const float LightTime = 0.5f;		// seconds the link flash shows
	public const int baseAddScore = 10;
	public static int HINT_NUM = 2;
	
	// page ids (the play page is 2)
	public const int MENU_INDEX = 0;
	public const int LEVEL_INDEX = 1;
	
	// one-based indexes into MainPage.TileSkin_link
	public const int HFLASH = 1;
	public const int VFLASH = 2;
	public const int LUFLASH = 3;
	public const int LDFLASH = 4;
	public const int RUFLASH = 5;
	public const int RDFLASH = 6;
	public const int HFLASH2 = 7;
	
	// sound ids; 6 to 10 are the combo sounds (5 + combo)
	public const int BeginClip = 0;
	public const int GoClip = 1;
	public const int SelectgemClip = 2;
	public const int LightClip = 3;
	public const int HintClip = 4;
	public const int Bomb5Clip = 10;
	public const int LevelclearCLip = 11;
	public const int TimeoutClip = 12;
	public const int NomoreClip = 13;
}
