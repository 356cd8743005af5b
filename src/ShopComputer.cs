/*
 * Runs the room's shop. ShopItem and ShopCategory hold the goods, and ShopComputer draws them in
 * an immediate-mode window while Cont.use.shop is on. The window first lists the categories, then
 * the goods of the chosen one. Each item's owned and ordered state comes from Cont.use.data.shop,
 * which is indexed the same way as item. Buying checks the money, marks the saved item as ordered
 * with the category's lead time, and starts the controller's purchase and message coroutines.
 * Update returns to the category list whenever the shop is closed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShopItem
{
	public string name;
	public int nameNum;
	public string about;
	public int aboutNum;
	public Texture tex;
	public int price;
}

/// <summary>
/// One shop group, in the order of data.shop: 0 pillows, 1 posters, 2 computers.
/// </summary>
[System.Serializable]
public class ShopCategory
{
	public int nameNum;
	public double leadTime;
	public ShopItem[] item;
}

[System.Serializable]
public class ShopComputer : MonoBehaviour
{
	public int pcNum;
	public ClickObject co;
	public ShopCategory[] item;
	public int titleNum;
	public int ownedNum;
	public int orderedNum;
	/// <summary>
	/// -1 shows the category list; 0 to 2 shows the goods of that category.
	/// </summary>
	int category = -1;
	
	public void Start ()
	{
		// Reads the computer in use from save category 2 at start.
		pcNum = Cont.use.data.shop[2].cUse;
	}
	
	public void Update ()
	{
		// The new computer counts once it has come through the door (DoorOpen sets cUse).
		pcNum = Cont.use.data.shop[2].cUse;
		// Closing the shop sends the next opening back to the category list.
		if(!Cont.use.shop)
			category = -1;
	}
	
	public void OnGUI ()
	{
		Cont c = Cont.use;
		// Drawn only while the shop is open, no menu is up and no help text is showing; the ?
		// button fills helpText, which hides the shop until it is cleared.
		if(!c.shop || c.menu || c.helpText[0] != string.Empty)
			return;
		GUI.skin = c.skin;
		// Centres a column 3.5 units wide: the name buttons take 2.9 units and the ? button sits
		// at 3 units.
		float x = Screen.width/2 - Cont.guiUnit*1.75f;
		if(category == -1)
		{
			float top = c.RenderCenterWindow(item.Length, Localization.GetText(titleNum));
			for(int i = 0; i < item.Length; i++)
				if(GUI.Button(new Rect(x, top + Cont.guiUnit*0.6f*i, Cont.guiUnit*3.5f, Cont.guiUnit*0.5f), Localization.GetText(item[i].nameNum)))
					category = i;
		}
		else
		{
			float top = c.RenderCenterWindow(item[category].item.Length, Localization.GetText(item[category].nameNum));
			for(int i = 0; i < item[category].item.Length; i++)
			{
				ShopItem v = item[category].item[i];
				Item s = c.data.shop[category].items[i];
				// The label shows the price, or owned, or ordered with the time left; owned takes
				// precedence over ordered.
				string state = v.price + " ₽";
				if(s.stat)
					state = Localization.GetText(ownedNum);
				else if(s.order)
					state = Localization.GetText(orderedNum) + c.SpaceCheck() + c.TextTimer((float)s.timer);
				float y = top + Cont.guiUnit*0.6f*i;
				if(GUI.Button(new Rect(x + Cont.guiUnit*3, y, Cont.guiUnit*0.5f, Cont.guiUnit*0.5f), "?"))
				{
					c.helpText[0] = Localization.GetText(v.nameNum);
					c.helpText[1] = Localization.GetText(v.aboutNum);
				}
				// A tap buys an item that is neither owned nor ordered, and an owned poster goes
				// to placement; other owned or ordered items do nothing.
				if(GUI.Button(new Rect(x, y, Cont.guiUnit*2.9f, Cont.guiUnit*0.5f), Localization.GetText(v.nameNum) + ": " + state))
					if(!s.stat && !s.order)
						Buy(category, i);
					else if(s.stat && category == 1)
					{
						// An owned poster leaves the shop for its placement, as on delivery.
						c.player.Shop(false);
						c.Posters(i, true);
					}
			}
		}
		if(GUI.Button(new Rect(x, Screen.height/2 + Cont.guiUnit*1.5f, Cont.guiUnit*0.5f, Cont.guiUnit*0.5f), c.guiTex[1]))
			ShopBack();
	}
	
	public void Buy (int s, int i)
	{
		Cont c = Cont.use;
		// With too little money nothing is ordered and EventStart(10) runs instead; otherwise the
		// price goes to the Purchase coroutine.
		if(c.data.money >= item[s].item[i].price)
		{
			c.data.shop[s].items[i].order = true;
			c.data.shop[s].items[i].timer = item[s].leadTime;
			c.StartCoroutine(c.Purchase(item[s].item[i].price));
			c.StartCoroutine(c.ResetText(1));
			c.helpText[0] = Localization.GetText(84);
			c.helpText[1] = Localization.GetText(item[s].item[i].nameNum) + "\n" + string.Format(Localization.GetText(96), c.TextTimer((float)item[s].leadTime) + "\n");
		}
		else
			c.EventStart(10);
	}
	
	public void ShopBack ()
	{
		// Back leaves a category for the list, and from the list it closes the shop through the
		// player.
		if(category != -1)
			category = -1;
		else
			Cont.use.player.Shop(false);
	}
}
