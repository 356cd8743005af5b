/*
 * Turns a pillow object into a click menu with one action per item in the shop's first category.
 * Each action sends SetPillow with its index. Reset builds the actions when the component is added
 * or reset in the editor. At runtime, a mouse click enables the menu if any pillow can be chosen,
 * and Update keeps the menu placed at targetGUI.
 */
using UnityEngine;

[System.Serializable]
public class PillowsGroup : MonoBehaviour
{
	public ClickObject co;
	public ShopComputer pc;
	public Transform targetGUI;
	
	public void Reset ()
	{
		co = GetComponent<ClickObject>();
		pc = (ShopComputer)FindObjectOfType( typeof(ShopComputer) );
		co.actions = new MainActions[pc.item[0].item.Length];
		for(int i = 0; i < co.actions.Length; i++)
		{
			co.actions[i] = new MainActions();
			co.actions[i].name = pc.item[0].item[i].name;
			co.actions[i].nameNum = pc.item[0].item[i].nameNum;
			co.actions[i].about = pc.item[0].item[i].about;
			co.actions[i].aboutNum = pc.item[0].item[i].aboutNum;
			co.actions[i].controller = gameObject;
			co.actions[i].textColor = Color.white;
			co.actions[i].message = "SetPillow";
			// The index becomes SetPillow's argument, so action order must match the shop item
			// order.
			co.actions[i].messageNum = i;
		}
	}
	
	public void Update ()
	{
		if(co.enabled)
			co.customGUIPosition = targetGUI.position;
	}
	
	public void OnMouseDown ()
	{
		if(!co.enabled)
			ObjectAnswer();
	}
	
	public void ObjectAnswer ()
	{
		Debug.Log(name);
		int c = 0;
		for(int i = 0; i < co.actions.Length; i++)
		{
			// Hides items not yet owned and the pillow already in use; pillow is 1-based, so a
			// value of 2 hides action 1.
			co.actions[i].hide = !Cont.use.data.shop[0].items[i].stat || Cont.use.data.pillow-1 == i;
			if(!co.actions[i].hide)
				c++;
		}
		// The menu opens only when at least one action is visible.
		co.enabled = c != 0;
	}
	
	public void SetPillow ( int v )
	{
		// Stored 1-based, so 0 matches no action in ObjectAnswer.
		Cont.use.data.pillow = v + 1;
		Cont.use.data.pillowBack = false;
		Cont.use.PillowReset();
	}
}
