/*
 * Makes a scene object clickable. Click closes every other clickable's menu, then either walks the
 * player there, starts an action, or answers directly through ObjectAnswer. The answer opens a
 * menu up to three levels deep (MainActions, their ChildAction lists, then ObjectAction lists),
 * which OnGUI draws through RenderSelectAction while menu is set. Update fades colorA toward
 * tMenu, and GUIStat opens or closes the menu, hiding it only after the fade reaches zero. Button
 * presses go to Action, which either opens a deeper list via NextList or closes the menu and sends
 * the configured messages.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class MainActions:ObjectAction {
	public float guiX;
	public ChildAction[] actions;
}
[System.Serializable]
public class ChildAction:ObjectAction{
	public float guiX;
	public ObjectAction[] actions;
}

/// <summary>
/// A menu entry: messageHimself is sent to this object, and disableAction calls the player's
/// DisableAction.
/// </summary>
[System.Serializable]
public class ObjectAction:Action{
	public string messageHimself;
	public int num;
	public bool disableAction=true;
}

[System.Serializable]
public class ClickObject:MonoBehaviour {
	public string objName;
	public int objNameNum;
	public bool plane;
	public bool go=true;
	public int actionNum;
	public int ignoreActionNum;
	public float maxDist;
	public Vector3 customTarget;
	public float guiX;
	public int nootropNum;
	public MainActions[] actions;
	public Cont Controller;
	public Vector3 customGUIPosition;
	/// <summary>
	/// menu means the menu is drawn. tMenu is the fade direction, true fading in.
	/// </summary>
	private bool menu;
	private bool tMenu;
	/// <summary>
	/// Current and target menu alpha, 0 to 1.
	/// </summary>
	private float colorA;
	private float tColorA;
	/// <summary>
	/// Index of the open child list and of the open grandchild list, -1 when closed.
	/// </summary>
	private int cChildAction=-1;
	private int cChildAction2=-1;
	/// <summary>
	/// Target x for the player's GUI offset. 0 stops the slide in Update.
	/// </summary>
	private float targetX;
	private bool speedRenderer;
	
	public void  Update (){
		// Slides the current action setting's GUI x offset toward targetX at 5 units per second.
		if(targetX!=0){Controller.player.playerSettings[actionNum].guiCurrect.x=Mathf.MoveTowards(Controller.player.playerSettings[actionNum].guiCurrect.x,targetX,Time.deltaTime * 5);}
		if(menu){
			// true gives 1 and false gives 0, so a full fade takes 0.2 s.
			tColorA=System.Convert.ToInt32(tMenu);
			colorA=Mathf.MoveTowards(colorA,tColorA,Time.deltaTime * 5);
			// Moving out of maxDist closes the menu and the shared GUI.
			if(!CheckDist()){StartCoroutine(GUIStat(false,false));}
		}
	}

	public void  Click ( Vector3 v  ){
		if(enabled){
			// ignoreActionNum 0 ignores nothing. Otherwise clicks are dropped while the player
			// runs that action.
			if((Controller.player.cAction!=ignoreActionNum) || (ignoreActionNum==0)){
				// Closes every other menu but keeps the shared GUI open (v2 true).
				ClickObject[] objects=(ClickObject[])FindObjectsOfType(typeof(ClickObject));
				for(int i=0;i<objects.Length;i++){
					if(objects[i]!=this && objects[i].actions.Length>0){
						StartCoroutine(objects[i].GUIStat(false,true));
					}
				}
				// The object moves or starts an action only when the player isn't already running
				// its action, or when it has none. Otherwise it answers at once.
				if((Controller.player.cAction!=actionNum)|| (actionNum==0)){
					if(plane || customTarget!=Vector3.zero){
						if(go){
							if(customTarget!=Vector3.zero){v=customTarget;}
							// The walk target x is clamped to -4..4. For example, a click at x 5.3
							// walks to x 4.
							if(v.x>4){v.x=4;}else if(v.x<-4){v.x=-4;}
							Controller.player.Go(v,gameObject);
						}
					}
					// Objects that don't walk answer right away.
					if(!go){SendMessage("ObjectAnswer");}
					if(actionNum!=0){StartCoroutine(Controller.player.Action(actionNum,gameObject));}
				}else{
					SendMessage("ObjectAnswer");
				}
			}
		}
	}

	public void  ObjectAnswer (){
		if(actions.Length>0){
			// Opens the controller's shared GUI only for objects that use the player's GUI
			// position.
			if(!Controller.player.guiStat && customGUIPosition==Vector3.zero && go){StartCoroutine(Controller.GUIStat(true));}
			// A walking object reopens its menu on every answer. A non-walking one closes an open
			// menu instead.
			if(!menu || go){
				if(CheckDist()){StartCoroutine(GUIStat(true,true));}
			}else{
				StartCoroutine(GUIStat(false,false));
			}
		}
	}

	public bool  CheckDist (){
		// maxDist 0 means no range limit. A negative maxDist always fails.
		return  ((maxDist == 0)|| ((maxDist > 0)&& (Vector3.Distance(transform.position,Cont.use.player.transform.position)<maxDist)));
	}

	public void  OnGUI (){
		if(menu && Controller.guiStat){
			GUI.skin=Controller.skin;
			// The menu is drawn only while the player runs this object's action, or always when
			// actionNum is 0. Otherwise it closes.
			if((Controller.player.cAction==actionNum) || (actionNum==0)){
				if(customGUIPosition!=Vector3.zero){Controller.GUICurrent(customGUIPosition,new Vector2(0,0));}else{Controller.player.GUICurrent();}
				// nootropNum is one-based, and 0 means this menu has no speed buttons.
				speedRenderer=!(nootropNum==0);
				if(objNameNum!=0){objName=Localization.GetText(objNameNum);}
				RenderSelectAction(actions,objName);
				speedRenderer=false;
				if(guiX!=0 && cChildAction==-1){targetX=guiX;}
				// Each deeper list is drawn 2 GUI units to the side given by coofGShift and
				// lowered to its opener's row. For example, opening entry 1 lowers it 0.525 × 2 =
				// 1.05 units.
				if(cChildAction!=-1){
					if(actions[cChildAction].guiX!=0){targetX=actions[cChildAction].guiX;}
					if(cChildAction<2){Controller.customGUI=2;}else{Controller.customGUI=1;}
					if(Controller.player.playerSettings[Controller.player.cAction].coofGShift>0){Controller.cCurrect.x=Controller.cCurrect.x+Cont.guiUnit*2;}else{Controller.cCurrect.x=Controller.cCurrect.x-Cont.guiUnit*2;}
					Controller.cCurrect.y=Controller.cCurrect.y+Cont.guiUnit*0.525f*(cChildAction+1);
					RenderSelectAction(actions[cChildAction].actions,Localization.GetText(actions[cChildAction].nameNum));
					if(cChildAction2!=-1){
						if(actions[cChildAction].actions[cChildAction2].guiX!=0){targetX=actions[cChildAction].actions[cChildAction2].guiX;}
						if(cChildAction2<2){Controller.customGUI=3;}else{Controller.customGUI=2;}
						if(Controller.player.playerSettings[Controller.player.cAction].coofGShift>0){Controller.cCurrect.x=Controller.cCurrect.x+Cont.guiUnit*2;}else{Controller.cCurrect.x=Controller.cCurrect.x-Cont.guiUnit*2;}
						Controller.cCurrect.y=Controller.cCurrect.y+Cont.guiUnit*0.525f*(cChildAction2+1);
						RenderSelectAction(actions[cChildAction].actions[cChildAction2].actions,Localization.GetText(actions[cChildAction].actions[cChildAction2].nameNum));
					}
				}
			}else{
				StartCoroutine(GUIStat(false,false));
			}
		}
	}

	public void  RenderSelectAction ( ObjectAction[] v , string title  ){
		// Entry rows plus one title row. Hidden entries are subtracted below.
		int actionCount=v.Length+1;
		// Draws nothing when the window lies entirely off screen horizontally.
		if(Controller.cCurrect.x<Screen.width && Controller.cCurrect.x + Cont.guiUnit*1.65f>0){
			for(int i=0;i<v.Length;i++){
				if(v[i].hide){
					actionCount--;
				}
			}
			// The window height is 0.55 units per row. For example, two visible entries plus the
			// title give 3 × 0.55 = 1.65 units.
			Controller.RenderWindow(new Vector2(Controller.cCurrect.x,Controller.cCurrect.y),new Vector2(Cont.guiUnit*1.65f,Cont.guiUnit * actionCount* 0.55f),colorA,title+":");
			var cColor=GUI.color;
			cColor.a=colorA;
			GUI.color=cColor;
			float changeWidth=0;
			for(int i=0;i<v.Length;i++){
				if(!(v[i].hide)){
					Controller.cCurrect.y=Controller.cCurrect.y+ Cont.guiUnit*0.525f;
					// next marks the entry whose deeper list is open at this level.
					bool next=v[i].nextSelect==1 && cChildAction==i || v[i].nextSelect==2 && cChildAction2==i;
					float shift=Controller.player.playerSettings[Controller.player.cAction].coofGShift;
					// Entries that are disabled and have no deeper list get grey text.
					if(v[i].enabled || v[i].nextSelect>0){
						// stat marks the entry matching the player's cAction2. num 0 never
						// matches.
						var stat=Controller.player.cAction2==v[i].num && v[i].num!=0;
						if(stat || next){
							if(stat){
								GUI.skin.button.normal.textColor=new Color(0.1f,0.9f,0.1f,1);
								if(v[i].nextSelect!=0){
									// An active entry that also opens a list turns green (0.1,
									// 0.9, 0.1) into (0.2, 0.85, 0.2).
									GUI.skin.button.normal.textColor=GUI.skin.button.normal.textColor-new Color(-0.1f,0.05f,-0.1f,0);
								}
							}else{
								GUI.skin.button.normal.textColor=Color.white;
							}
							if(stat||next){
								Texture tex=null;
								if(!next){
									if(v[i].nextSelect==0){if(shift<0){tex=Controller.guiTex[1];}else{tex=Controller.guiTex[2];}}
								}else{
									// For an open sub-list the arrow side is flipped for this draw
									// and flipped back after it.
									if(shift<0){tex=Controller.guiTex[5];}else{tex=Controller.guiTex[4];}shift*=-1;
								}
								if(tex!=null){
									GUI.DrawTexture(
										new Rect(Controller.cCurrect.x+Cont.guiUnit*0.65f-Cont.guiUnit*shift,Controller.cCurrect.y-Cont.guiUnit*0.025f,Cont.guiUnit*0.4f,Cont.guiUnit*0.4f),
										tex);
								}
								if(next){shift*=-1;}
							}
						}else{
							if(v[i].num==0){GUI.skin.button.normal.textColor=v[i].textColor;}else{GUI.skin.button.normal.textColor=Color.white;}
						}
					}else{GUI.skin.button.normal.textColor=new Color(0.7f,0.7f,0.7f);}
					// Every entry's colour is tinted by currectColor.
					GUI.skin.button.normal.textColor=GUI.skin.button.normal.textColor*Controller.currectColor;
					if(v[i].aboutNum!=0){v[i].about=Localization.GetText(v[i].aboutNum);}
					// An entry with no about text and no deeper list gets a wider main button and
					// no side button.
					if(v[i].about==string.Empty && v[i].nextSelect==0){
						changeWidth=1.45f;
					}else{
						changeWidth=1.15f;
						string aboutText=null;
						if(v[i].nextSelect>0){
							// The side button shows an arrow toward the side where the list opens,
							// or "?" for help.
							if(shift>0){aboutText=">";}else{aboutText="<";}
						}else{
							aboutText="?";
						}
						if(GUI.Button(new Rect(Controller.cCurrect.x+Cont.guiUnit*1.25f,Controller.cCurrect.y-Cont.guiUnit*0.025f,Cont.guiUnit*0.3f,Cont.guiUnit*0.5f),aboutText)){
							StartCoroutine(Controller.ButtonClick());
							// The side button opens a deeper list if there is one. Otherwise it
							// shows the entry's help, and on the speed entry it creates speed
							// buttons once speedTime is used up.
							if(!NextList(v[i],i)){
								Controller.helpText[0]=Localization.GetText(v[i].nameNum);
								Controller.helpText[1]=v[i].about;
								if(speedRenderer && nootropNum-1==i && Controller.data.speedTime<=0){
									Controller.CreateSpeedButtons();
								}
							}
						}
					}
					if(GUI.Button(new Rect(Controller.cCurrect.x+Cont.guiUnit*0.1f,Controller.cCurrect.y-Cont.guiUnit*0.025f,Cont.guiUnit*changeWidth,Cont.guiUnit*0.5f),Localization.GetText(v[i].nameNum))){
						Action(v[i],i);
					}
	
					if(speedRenderer && nootropNum-1==i){
						Controller.DoubleButton(new Vector2(Controller.cCurrect.x+Cont.guiUnit*1.6f,Controller.cCurrect.y));
						var aColor=GUI.color;
						aColor.a=colorA;
						GUI.color=aColor;
					}
				}
			}
			// Moves cCurrect.y back to the window's top, undoing the per-row steps.
			Controller.cCurrect.y=Controller.cCurrect.y-(Cont.guiUnit*0.525f*(actionCount-1));
			GUI.skin.button.normal.textColor=Color.white;
			if(Controller.cTime==1){GUI.skin.button.normal.textColor=GUI.skin.button.normal.textColor*new Color(0.75f,0.75f,0.75f);}
			var aColor2=GUI.color;
			aColor2.a=1;
			// Restores full alpha so later GUI drawing is opaque.
			GUI.color=aColor2;
		}
	}

	public void  Message ( GameObject g , string v , int n  ){
		if(n!=-1){
			// messageNum -1 sends true instead of a number.
			g.SendMessage(v,n);
		}else{
			g.SendMessage(v,true);
		}
	}

	public void  Action ( ObjectAction v , int i  ){
		StartCoroutine(Controller.ButtonClick());
		// Entries without a deeper list close this menu but keep the shared GUI.
		if(!NextList(v,i)){
			StartCoroutine(GUIStat(false,true));
		}
		if(v.disableAction){
			Controller.player.DisableAction();
		}
		if(v.message!=string.Empty){
			Message(v.controller,v.message,v.messageNum);
		}
		if(v.messageHimself!=string.Empty){
			Message(gameObject,v.messageHimself,-1);
		}
	}

	public bool  NextList ( ObjectAction v , int i  ){
		int next;
		// nextSelect 1 opens a child list and closes any grandchild list, and 2 opens a grandchild
		// list. Disabled entries open nothing.
		if(v.nextSelect==1 && v.enabled){
			cChildAction=i;
			cChildAction2=-1;
			next=1;
		}else if(v.nextSelect==2 && v.enabled){
			cChildAction2=i;
			next=1;
		}else{
			next=0;
		}
		return next!=0;
	}

	public IEnumerator  GUIStat ( bool v , bool v2  ){
		// menu stays set during fade-out, so OnGUI keeps drawing until colorA reaches 0.
		menu=true;
		if(customGUIPosition==Vector3.zero){Controller.customGUI=1;}
		tMenu=v;
		targetX=guiX;
		cChildAction=-1;
		cChildAction2=-1;
		if(!v){
			// Update keeps fading while menu is set, so this loop ends once colorA reaches exactly
			// 0.
			while(colorA!=0){yield return new WaitForEndOfFrame();}
			menu=false;
			if(customGUIPosition==Vector3.zero){Controller.customGUI=0;}
		}
		// When v2 is false, the controller's shared GUI also closes.
		if(!v2 && customGUIPosition==Vector3.zero){StartCoroutine(Controller.GUIStat(false));}
	}

	public bool  MenuStat (){
		return menu;
	}
}
