using System.Collections;

public class Level
{
	public int levelNum;
	public int ad;
	public ArrayList mapData;		// xNum * yNum cells: -1 empty, else a type 0..typeNum-1
	public float startTime;			// seconds left at the start
	public float timeSpeed;			// seconds drained per second
	public float allTime;			// seconds of a full bar
	public float addTime;			// seconds won by a link
}
