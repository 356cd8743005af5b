/*
 * Serializable data types: light presets with hour ranges and colours, shop items with timers,
 * menu entry definitions for the click menus, and GameData, a record of money, stats, room
 * objects, shop contents, events, loans and revives.
 */
using UnityEngine;

[System.Serializable]
public class Times {
	public string name;
	public Light[] lights;
	public Vector2[] intensity;
	public Vector2 hours;
	public Color dirLight;
	public GameObject[] objs;
	public Color winColor;
	public Material winMaterial;
	public Color guiColor;
}

[System.Serializable]
public class Item {
	public bool stat;
	public bool order;
	public double timer;
}

/// <summary>
/// Base menu entry. A nonzero nameNum or aboutNum is looked up through Localization, nextSelect 1
/// or 2 opens a deeper list, and messageNum -1 sends true instead of a number.
/// </summary>
[System.Serializable]
public class Action{
	public string name;
	public int nameNum;
	public bool enabled=true;
	public bool hide;
	public string about;
	public int aboutNum;
	public Color textColor=Color.white;
	public GameObject controller;
	public int nextSelect;
	public string message;
	public int messageNum=-1;
	public Font font;
	public int eventsNum;
}

[System.Serializable]
public class ActionEvents {
	public string name;
	public MainEvent @event;
}

[System.Serializable]
public class MenuAction:Action{
	public MenuAction2[] submenu;
}

[System.Serializable]
public class MenuAction2:Action{
	public Action[] submenu;
}
[System.Serializable]
public class ShopSave {
	public string name;
	public int cUse;
	/// <summary>
	/// items starts empty rather than null.
	/// </summary>
	public Item[] items=new Item[0];
}

[System.Serializable]
public class GameData{
	public string name;
	public float[] states;
	public int action;
	public double allTime;
	public int money;
	public int cEat;
	public Item eat;
	public bool lamp;
	public int[] posters;
	public int pillow;
	public bool pillowBack;
	public float[] pillowTimer;
	public bool windowOpen;
	public ShopSave[] shop;
	public int[] events;
	public int doorEvent;
	public int lastEventDay;
	public Loan loan;
	public bool autoMode;
	public float speedTime;
	public int nootrop;
	public int Stage;
	public bool cat;
	public string catName="Cat";
	public int giftNum;
	public bool[] lampStat;
	public int revives;
	public bool infRevive;
}
