/*
 * Keeps the list of five maps, built by InitMaps with their stored unlock flags, and tracks the
 * current map as a 1-based index. In ZombieMode the index comes from
 * BFAndZombieModeManager.curSelectLevel and the stored value is ignored. In other modes it is
 * whatever SetCurMapIndex last set. Prefabs arrive later through setMapsRref and must be set
 * before CreateMap instantiates one.
 */
using UnityEngine;
using System.Collections;

public class MapManagerR {
	private GameResR gameRes;
	public ArrayList maps = new ArrayList();
	public MapR curUnlockMap;
    private int curMapIndex1 = 3;

    public int[] mapMaping = {9, 10, 7, 8, 5, 6, 11, 12, 13, 14};

    public int curMapIndex
    {
        get
        {
            if (GameR.modeManager.curMode == GameMode.ZombieMode)
            {
                // With five maps the level is taken modulo 6, and remainder 0 falls back to 5/2 =
                // 2. For example, level 7 gives 1 and level 12 gives 2, both 1-based.
                int i = BFAndZombieModeManager.curSelectLevel % (maps.Count + 1);
                if (i == 0)
                {
                    return maps.Count / 2;    
                }
                return i;
            }
            return curMapIndex1;
        }
        set { curMapIndex1 = value; }
    }

    public MapManagerR()
	{		
		InitMaps();
	}
	
	public void SetCurMapIndex(int cmi)
	{
		curMapIndex = cmi;
	}
	public int GetCurMapIndex()
	{
		return curMapIndex;
	}
	
	public MapR GetCurMap()
	{
        Debug.Log(curMapIndex);
		// curMapIndex is 1-based, so it is shifted down here and in CreateMap, while GetMapByIndex
		// takes a 0-based index.
		return (MapR)maps[curMapIndex - 1];
	}
	public MapR GetMapByIndex(int index)
	{
		return (MapR)maps[index];
	}
	
	
	public void InitMaps()
	{	    
		MapR map = new MapR();
		map.setName("小镇中心");
		map.setIndex(0);
		map.setPrice(6);
		map.setSpriteName("11");
		// Only the first map is stored as unlocked before initMap reads the flag back, so it
		// always loads as active; the others load their saved flag, which defaults to false.
		map.setActive(true);
		map.initMap();
		maps.Add(map);
		
		map = new MapR();
		map.setName("现代都市");
		map.setIndex(1);
		map.setPrice(6);
		map.setSpriteName("12");
		map.initMap();
		maps.Add(map);
		
		map = new MapR();		
		map.setName("中东战场");
		map.setIndex(2);
		map.setPrice(6);
		map.setSpriteName("13");
		map.initMap();
		maps.Add(map);
		
		map = new MapR();
		map.setName("城市雪地");
		map.setIndex(3);
		map.setPrice(5);
		map.setSpriteName("14");
		map.initMap();
		maps.Add(map);
		
		map = new MapR();		
		map.setName("邪恶监狱");
		map.setIndex(4);
		map.setPrice(5);
		map.setSpriteName("15");
		map.initMap();
		maps.Add(map);
        
        // This goes through the setter, so it changes only the value read outside ZombieMode.
        curMapIndex = 1;
	}
	
	public void CreateMap()
	{
		Object.Instantiate(((MapR)maps[curMapIndex - 1]).getPref());
	}
	
	public void ClearAllMaps()
	{
		GameObject[] mapList = GameObject.FindGameObjectsWithTag("MAP");
		foreach(GameObject map in mapList)
		{
			Object.Destroy(map.gameObject);
		}
	}
	
	public void SetCurUnlockMap(MapR map)
	{
		curUnlockMap = map;
	}
	
	public void UnlockAllMaps()
	{
		for(int i=0;i<maps.Count;i++)
		{
			((MapR)maps[i]).setActive(true);
		}
	}
	
	public void setMapsRref(GameObject[] mapsO){
		// Prefabs are matched to maps by position, and an array longer than maps throws.
		for(int i=0;i<mapsO.Length;i++){
			((MapR)maps[i]).setPref(mapsO[i]);
		}
	}
	
	public int getZombieModeMap(int level){
		// level must be at least 1. Levels wrap every 10, so level 11 uses the same entry as level
		// 1, and the table value is raised by 1.
		int index = (level - 1)%10;
		return mapMaping[index] + 1;
	}
}
