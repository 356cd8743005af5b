/*
 * Simulates a character whose needs drain over time and who walks between poses and actions. Each
 * PlayerState holds a stored amount and a per-second rate. Start applies the time spent offline,
 * Update drains the needs every frame, and OnGUI draws them as coloured bars. Work, Internet,
 * Games, Sleep, Darkness and Cat scale the shared rates in states[].coof when switched on, and
 * scale them back when switched off, so the on and off calls must stay paired. Action is a
 * coroutine that walks to a pose's fixed spot, swaps sprite groups and plays the pose animation.
 * Dead stops the simulation once any need reaches zero.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerSetting
{
	/// <summary>
	/// A zero vector means the pose has no fixed spot, and Action then switches the pose in place.
	/// </summary>
	public Vector3 staticPos;
	/// <summary>
	/// Distance from staticPos at which Action stops waiting and snaps the character into place.
	/// </summary>
	public float minDist;
	public GameObject spriteGroup;
	public AnimationClip[] anim;
	/// <summary>
	/// Scales the horizontal GUI shift that Update eases shX toward while Controller.customGUI is
	/// above zero.
	/// </summary>
	public float coofGShift;
	public Vector2 guiCurrect;
	public bool once;
}

[System.Serializable]
public class PlayerState
{
	/// <summary>
	/// Stored amount of the need, kept between 0 and the limit by Update.
	/// </summary>
	public double current;
	/// <summary>
	/// Amount drained per second. A negative value refills the need, and the action toggles
	/// multiply it in place.
	/// </summary>
	public float coof;
	/// <summary>
	/// In OnGUI, a negative coof whose size reaches this value shows the fast-refill icon 4 instead
	/// of icon 2.
	/// </summary>
	public float speedCoof;
	public int limitDays;
	public Texture tex;
	public int nameNum;
	public string about;
	double limit;
	
	public void SetLimit(double v)
	{
		limit = v;
	}
	
	public double GetLimit()
	{
		return limit;
	}
}

[System.Serializable] 
public class Player : MonoBehaviour
{
	public PlayerSetting[] playerSettings;
	public PlayerState[] states;
	
	public Animation PlayerAnimation;
	public Cont Controller;
	public int cAction;
	public int cAction2;
	public GameObject[] arm;
	public SpriteRenderer eatSprite;
	public Sprite spice;
	
	private Vector3 target;
	private float buttonTimer = 0;
	private GameObject objAnswer;
	public bool guiStat = false;
	private int clickCount = 0;
	public bool dead;
	
	private float shX = 0;
	private bool work = false;
	private float wTimer = 0;
	private bool internet = false;
	private bool games = false;
	private bool sleep = false;
	private bool darkness = false;
	private bool knockKnock = false;
	private bool cat = false;
	
	public void Start ()
	{
		// Runs before the offline drain below, so restored actions have already scaled the rates
		// that drain.
		SetAction2(Controller.data.action);
		if(Controller.sleepStat)
			Darkness(true);
		
		int cCheck = 0;
		float maxSec = 0f;
		for(int i = 0; i < states.Length; i++)
		{
			// Days become seconds, so limitDays 3 gives a limit of 259200.
			states[i].SetLimit(states[i].limitDays*60*60*24);
			if(Controller.loaded)
			{
				states[i].current = Controller.data.states[i];
				// cCheck marks a need that was already empty in the saved data.
				if(states[i].current <= 0)
					cCheck = 1;
				
				if(TimeCont.use.diffInSeconds > 0)
				{
					// Offline time drains at the live rate, a waiting knock included.
					float rate = Rate(i);
					states[i].current -= TimeCont.use.diffInSeconds*rate;
					
					// A negative result divided by the rate that drained it gives how many seconds
					// ago the need ran out; maxSec keeps the earliest such moment, always zero or
					// below.
					if(states[i].current < 0)
						if(states[i].current/rate < maxSec)
							maxSec = (float)(states[i].current/rate);
				}
			}
		}
		
		if(cAction2 == 1 && TimeCont.use.diffInSeconds > 0)
		{
			// One coin per 30 seconds lived offline. With diffInSeconds 3600 and maxSec -600, that
			// is 3000/30 = 100 coins.
			int i = (int)Mathf.Round((TimeCont.use.diffInSeconds+maxSec)/30);
			if(Controller.data.speedTime > 0)
			{
				int a = TimeCont.use.diffInSeconds;
				if(a > Controller.data.speedTime)
					a = (int)Controller.data.speedTime;
				// a is an int, so a/30 truncates before rounding. This adds a second coin per 30
				// seconds of remaining speed time, matching Update's 15-second pay interval.
				i += (int)Mathf.Round(a/30);
			}
			
			if(i > 0)
				Controller.data.money += i;
		}
		
		if(Controller.data.speedTime > 0)
		{
			// Offline seconds use up the speed time, which stops at zero.
			Controller.data.speedTime -= TimeCont.use.diffInSeconds;
			if(Controller.data.speedTime < 0)
				Controller.data.speedTime = 0;
		}
		
		// Total time counts only the part lived before the earliest need ran out.
		if(cCheck != 1)
			Controller.data.allTime += (TimeCont.use.diffInSeconds+maxSec);
		
		// A need that ran out offline ends the current action before death.
		if(maxSec < 0 && cAction2 > 0)
		{
			StartCoroutine(Action(0, null));
			DisableAction();
		}
		
		if(maxSec < 0  || cCheck == 1)
			Dead();
		
		// Opens the stats window at start and closes it after five seconds unless another click
		// comes.
		StartCoroutine(OnMouseDown());
	}
	
	public void SetAction2(int v)
	{
		// Codes 1, 2 and 4 share pose 2 and 3 is sleep. Codes 5 to 7 pass 1 to 3 to the cat
		// object, the same offset Cat uses when it sets cAction2 to 4+s.
		if(v == 1 || v == 2 || v == 4)
		{
			StartCoroutine(Action(2, null));
			if(v == 1)
				Work(true);
			else if(v == 2)
				Internet(true);
			else if(v == 4)
				Games(true);
		}
		else if(v == 3)
			{
				StartCoroutine(Action(3, null));
				if(v == 3)
					Sleep(true);
			}
			else if(v > 4 && v < 8)
				{
					Vector3 _x = transform.position; _x.x = 2; transform.position = _x;
					Vector3 _z = transform.position; _z.z = -5.5f; transform.position = _z;
					StartCoroutine(Cont.use.catObject.PlayerAction(v-4));
				}
		
		
		// Stored for every code, 0 included.
		cAction2 = v;
	}
	
	/// <summary>
	/// The rate that drains need i: while the door event is active, need 2 drains at a hundred
	/// times its rate in either sign.
	/// </summary>
	public float Rate(int i)
	{
		if(Controller.data.doorEvent > 0 && i == 2)
			return Mathf.Abs(states[i].coof*100);
		return states[i].coof;
	}
	
	public void Update ()
	{
		if(!dead)
		{
			Controller.data.allTime += Time.deltaTime;
			// Needs that reach zero are clamped there. They call Dead unless the character is
			// already in pose 4.
			for(int i = 0; i < states.Length; i++)
				if(states[i].current > 0)
				{
					states[i].current -= Time.deltaTime*Rate(i);
					
					// Clamps refilling needs, whose rate is negative, at the limit.
					if(states[i].current > states[i].GetLimit())
						states[i].current = states[i].GetLimit();
				}
				else
				{
					if(cAction != 4)
						Dead();
					
					states[i].current = 0;
				}
			
			if(work)
			{
				wTimer += Time.deltaTime;
				// Pays one coin per 30 seconds of work, or per 15 seconds while speed time
				// remains.
				if(wTimer > 30 || (Controller.data.speedTime > 0 && wTimer > 15))
				{
					Controller.data.money += 1;
					wTimer = 0;
				}
			}
			// Keeps the darkness rate change in step with the controller's sleep state.
			if(darkness != Controller.sleepStat)
				Darkness(!darkness);
			
			
			if(Controller.guiStat && !Controller.GetButtonClick())
			{
				// buttonTimer measures how long the press is held, so only taps are treated as
				// clicks.
				if(Input.GetButton("Fire1"))
					buttonTimer += Time.deltaTime;
				
				if(Input.GetButtonUp("Fire1") && Controller.cPoster == -1)
				{
					// A tap shorter than 0.2 seconds and above the bottom half-unit band raycasts
					// into the scene and sends Click to the hit object if it has the Click tag.
					if(buttonTimer < 0.2f && Input.mousePosition.y > Cont.guiUnit/2)
					{
						Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
						Debug.DrawRay(ray.origin,ray.direction*10,Color.yellow);
						RaycastHit hit;
						if(Physics.Raycast(ray, out hit))
							if(hit.collider.CompareTag("Click"))
								hit.collider.SendMessage("Click",hit.point);
					}
					buttonTimer = 0;
				}
			}
			
			// A zero target means no walk is in progress.
			if(target != Vector3.zero)
			{
				if (target != transform.position)
				{
					transform.position = Vector3.MoveTowards(transform.position, target, 5 * Time.deltaTime);
					// Flips the sprite to face the walk direction and shifts it 0.75 so the flip
					// does not make it jump.
					if(transform.position.x < target.x)
					{
						if(transform.localScale.x != -1)
						{
							Vector3 _a = transform.localScale; _a.x = -1; transform.localScale = _a;
							Vector3 _a2 = transform.position; _a2.x = transform.position.x-0.75f; transform.position = _a2;
						}
					}
					else if(transform.position.x != target.x && transform.localScale.x != 1)
					{
						Vector3 _a3 = transform.localScale; _a3.x = 1; transform.localScale = _a3;
						Vector3 _a4 = transform.position; _a4.x = transform.position.x+0.75f; transform.position = _a4;
					}
				}
				else
				{
					// On arrival it notifies the object that asked for the walk, returns to idle
					// pose 0 and clears the target.
					if(objAnswer != null)
						objAnswer.SendMessage("ObjectAnswer");
					
					StartCoroutine(Action(0, null));
					target = Vector3.zero;
				}
			}
		}
		
		// Eases shX toward the custom GUI offset, back to zero while the window is open, and
		// resets it otherwise.
		if(Controller.customGUI > 0)
			shX = Mathf.MoveTowards(shX, 2*playerSettings[cAction].coofGShift*Controller.customGUI,10*Time.deltaTime);
		else
			if(guiStat)
				shX = Mathf.MoveTowards(shX, 0,20*Time.deltaTime);
		else
			shX = 0;
	}
	
	public IEnumerator OnMouseDown ()
	{
		if(!dead)
		{
			clickCount += 1;
			// The snapshot lets the five-second close apply only if no later click came in
			// between.
			int cClickCount = clickCount;
			StartCoroutine(Controller.GUIStat(!guiStat));
			yield return new WaitForSeconds(5);
			if(guiStat && cClickCount == clickCount && Controller.customGUI == 0)
				StartCoroutine(Controller.GUIStat(false));
		}
	}
	
	public void Go (Vector3 v, GameObject g)
	{
		if(Controller.helpText[0] == "")
		{
			if(cAction != 1)
				Currect(v);
			else
				Anim(1,0);
			
			objAnswer = g;
			target = v;
			// 0.97 is the floor height that every snapped or walking position uses.
			target.y = 0.97f;
		}
	}

	public IEnumerator Action (int v, GameObject g)
	{
		if(cAction != v)
		{
			// Walks to the pose's fixed spot first, leaving a fixed pose through Currect or else
			// starting the walk animation.
			if(playerSettings[v].staticPos != Vector3.zero)
			{
				if(cAction > 1)
					Currect(playerSettings[v].staticPos);
				else
					Anim(1,0);
				
				target = playerSettings[v].staticPos;
				target.y = 0.97f;
				// In the first half second after level load the loop is skipped, so a restored
				// pose is placed at once.
				while (Vector3.Distance(transform.position, target) > playerSettings[v].minDist && Time.timeSinceLevelLoad > 0.5f)
					yield return new WaitForEndOfFrame ();
				
				transform.position = playerSettings[v].staticPos;
				target = Vector3.zero;
				
				if(g != null)
					g.SendMessage("ObjectAnswer");
			}
			
			if(v > 1)
			{
				Vector3 _a0 = transform.localScale; _a0.x = 1; transform.localScale = _a0;
			}
			
			for(int i = 0; i < playerSettings.Length; i++)
				playerSettings[i].spriteGroup.SetActive(playerSettings[v].spriteGroup == playerSettings[i].spriteGroup);
			
			// Action chains are not cleared during load, so an action restored by SetAction2
			// survives its own pose change.
			if(Time.timeSinceLevelLoad > 0.5f)
				DisableAction();
			
			Anim(v,0);
			cAction = v;
		}
	}

	public void Anim (int v, int n)
	{
		// An index past the clip list stops the animation, and a null clip leaves it as it is.
		if(playerSettings[v].anim.Length > n)
		{
			if(playerSettings[v].anim[n] != null)
				if(Time.timeSinceLevelLoad > 0.5f)
					PlayerAnimation.CrossFade(playerSettings[v].anim[n].name, 0.3f);
				else
					PlayerAnimation.Play(playerSettings[v].anim[n].name);
		}
		else
			PlayerAnimation.Stop();
	}
	
	public void Currect (Vector3 v)
	{
		// When leaving a non-idle pose, steps one unit along z toward v and one unit right if v
		// lies to the right, then starts walk pose 1.
		if(cAction != 0)
		{
			if(v.z > transform.position.z)
			{
				Vector3 _a = transform.position; _a.z = transform.position.z+1; transform.position = _a;
			}
			else
			{
				Vector3 _a2 = transform.position; _a2.z = transform.position.z-1; transform.position = _a2;
			}
			
			if(v.x > transform.position.x)
			{
				Vector3 _a3 = transform.position; _a3.x = transform.position.x+1; transform.position = _a3;
			}
		}
		
		Vector3 _a4 = transform.position; _a4.y = 0.97f; transform.position = _a4;
		StartCoroutine(Action(1, null));
	}
	
	public void OnGUI ()
	{
		GUICurrent();
		if(guiStat && Controller.guiStat)
		{
			float _x = Controller.cCurrect.x+shX*Cont.guiUnit;
			if(_x+Cont.guiUnit*1.6f > 0 && _x < Screen.width)
			{
				Controller.ResetGUIColor();
				Controller.RenderWindow(new Vector2 (_x, Controller.cCurrect.y), new Vector2 (Cont.guiUnit*1.6f, Cont.guiUnit*(0.4f*(states.Length+1))),Controller.guiColor.a*0.8f,Controller.data.name);
				GUI.skin = Controller.skinTr;
				
				for(int i = 0; i < states.Length; i++)
				{
					Controller.cCurrect.y += Cont.guiUnit*0.375f;
					
					// Above half, red rises from 0.5 to 1 as the need falls to half. At three
					// quarters full, red is 0.75 and green is 1.
					if(states[i].current > states[i].GetLimit()/2)
					{
						Controller.guiColor.r = (float)(1-states[i].current/states[i].GetLimit()+0.5f);
						Controller.guiColor.g = 1;
					}
					else
					{
						Controller.guiColor.r = 1;
						// Below half, green falls from 1 to 0 as the need empties while red stays
						// 1.
						Controller.guiColor.g = (float)(states[i].current/(states[i].GetLimit()/2));
					}
					
					Controller.guiColor = Controller.guiColor*Controller.currectColor;
					GUI.color = Controller.guiColor;
					// The texture offset of 1 minus the fill fraction slides the bar texture so
					// its visible part matches the need.
					GUI.DrawTextureWithTexCoords (new Rect(_x+Cont.guiUnit*0.365f, Controller.cCurrect.y, Cont.guiUnit*1.1f, Cont.guiUnit*0.3f), Controller.guiTex[0], new Rect((float)(1-states[i].current/states[i].GetLimit()), 0, 1, 1));
					GUI.color = Controller.currectColor;
					Color _color = GUI.color; _color.a = Controller.guiColor.a; GUI.color = _color;
					int iconNum = 1;
					if(states[i].coof < 0)
						if(states[i].coof > -states[i].speedCoof)
							iconNum = 2;
						else
							iconNum = 4;
					else
						if(work || (darkness || games) && i==1 || Controller.data.doorEvent > 0 && i==2)
							iconNum = 3;
						
					GUI.DrawTexture (new Rect(_x+Cont.guiUnit*0.375f, Controller.cCurrect.y-Cont.guiUnit*0.025f, Cont.guiUnit*0.35f, Cont.guiUnit*0.35f), Controller.guiTex[iconNum]);
					if(Controller.data.doorEvent > 0 && i == 2)
						GUI.DrawTexture (new Rect(_x+Cont.guiUnit*0.65f, Controller.cCurrect.y-Cont.guiUnit*0.025f, Cont.guiUnit*0.35f, Cont.guiUnit*0.35f), Controller.guiTex[iconNum]);
					
					if(GUI.Button (new Rect(_x+Cont.guiUnit*0.075f, Controller.cCurrect.y-Cont.guiUnit*0.025f, Cont.guiUnit*0.35f, Cont.guiUnit*0.35f), states[i].tex))
					{
						Controller.helpText[0] = Localization.GetText(states[i].nameNum);
						states[i].about = Percent(states[i])+"%\n";
						
						if(i == 2 && Controller.data.doorEvent > 0)
						{
							// During the door event the time left uses the same hundredfold rate
							// as Rate.
							states[i].about += Localization.GetText(17)+Controller.SpaceCheck()+Controller.TextTimer((float)(states[i].current/Mathf.Abs(states[i].coof*100)));
							states[i].about += "\n"+Localization.GetText(26);
						}
						else if(states[i].coof > 0)
						{
							// Time until empty is the amount divided by the drain per second.
							states[i].about += Localization.GetText(17)+Controller.SpaceCheck()+Controller.TextTimer((float)(states[i].current/states[i].coof));
							if(i == 1 && darkness)
							{
								states[i].about += "\n"+Localization.GetText(18);
								if(Controller.cTime == 0)
									states[i].about += "\n"+Localization.GetText(19);
								else
									states[i].about += "\n"+Localization.GetText(20);
							}
						}
						else
						{
							if(states[i].current < states[i].GetLimit())
							{
								// For refilling needs this shows the time until full: the missing
								// amount divided by the refill per second.
								states[i].about += Localization.GetText(21)+"\n"+Controller.TextTimer((float)((states[i].GetLimit()-states[i].current)/-states[i].coof));
								if(i == 1 && !darkness)
								{
									states[i].about += "\n"+Localization.GetText(22);
									if(Controller.cTime == 0)
										states[i].about += "\n"+Localization.GetText(23);
									else
										states[i].about += "\n"+Localization.GetText(24);
								}
							}
							else
								states[i].about += Localization.GetText(25);
						}

						Controller.helpText[1] = states[i].about;
						// Speed buttons are offered from need 1's panel only when no speed time
						// remains.
						if(Controller.data.speedTime <= 0 && i == 1)
							Controller.CreateSpeedButtons();
					}
				}
				GUICurrent();
			}
		}
	}

	public int Percent (PlayerState v)
	{
		// Rounded share of the limit, so half full gives 50.
		return (int)Mathf.Round((float)(v.current/(v.GetLimit()/100)));
	}
	
	public void GUICurrent ()
	{
		Controller.GUICurrent(transform.position,new Vector2((playerSettings[cAction].guiCurrect.x-0.85f)*Cont.guiUnit,(transform.position.z+2)*Cont.guiUnit*0.1f+playerSettings[cAction].guiCurrect.y*Cont.guiUnit-Cont.guiUnit*2));
	}
	
	public void Dead ()
	{
		// Moving into pose 4 also makes Update stop calling Dead. The dead flag halts all need
		// simulation.
		Vector3 _a2 = transform.position; _a2.y = 0.97f; transform.position = _a2;
		StartCoroutine(Action(4, null));
		dead = true;
		
		Controller.Dead();
	}
	
	public void Work (bool v)
	{
		if(work != v)
		{
			// Switching on multiplies all three rates by 5 when pcNum is 0 and by 2.5 otherwise.
			// Switching off divides by 2.5 only when pcNum is 1 and by 5 otherwise.
			float factor = 1.0f/5;
			if(v)
			{
				if(Controller.shopComputer.pcNum == 0)
					factor = 5;
				else
					factor = 2.5f;
				
				Anim(2,1);
				Controller.SetAction(Controller.shopComputer.co.actions[1]);
				cAction2 = 1;
			}
			else
				if(Controller.shopComputer.pcNum == 1)
					factor = 1.0f/2.5f;
				
			states[0].coof *= factor; states[1].coof *= factor; states[2].coof *= factor;
			work = v;
		}
	}

	public void Internet (bool v)
	{
		if(internet != v)
		{
			if(v)
			{
				// The negative factor turns need 2's drain into a refill at twice the speed.
				// Multiplying by -0.5 later restores it, so 0.01 becomes -0.02 and then 0.01
				// again.
				states[2].coof *= -2;
				Anim(2,2);
				Controller.SetAction(Controller.shopComputer.co.actions[0].actions[1]);
				cAction2 = 2;
			}
			else
				states[2].coof *= -0.5f;
			
			internet = v;
		}
	}

	public void Games (bool v)
	{
		if(games != v)
		{
			if(v)
			{
				states[1].coof *= 2;
				// Doubles need 1's rate and turns need 2 into an eightfold refill. The else branch
				// multiplies by the inverse factors.
				states[2].coof *= -8;
				Anim(2,1);
				Controller.SetAction(Controller.shopComputer.co.actions[0].actions[2]);
				cAction2 = 4;
			}
			else
			{
				states[1].coof *= 0.5f;
				states[2].coof *= -1.0f/8;
			}
			games = v;
		}
	}
	
	public void Sleep (bool v)
	{
		if(sleep != v)
		{
			if(v)
			{
				// Need 1 refills at five times its drain. An owned pillow also scales need 2 by
				// the negated factor from pillowCoof, indexed from 1.
				states[1].coof *= -5;	
				if(Controller.data.pillow != 0)
					states[2].coof *= -Controller.pillowCoof[Controller.data.pillow-1];
				
				Controller.SetAction(Controller.bedObject.ClickTarget.actions[1]);
				cAction2 = 3;
			}
			else
			{
				states[1].coof *= -1/5.0f;
				if(Controller.data.pillow != 0)
					states[2].coof *= -1/Controller.pillowCoof[Controller.data.pillow-1];
			}
			
			sleep = v;
		}
	}
	
	public void Darkness (bool v)
	{
		if(darkness != v)
		{
			if(v)
				states[1].coof *= 5.0f/4;
			else
				states[1].coof *= 4.0f/5;
		
			darkness = v;
		}
	}
	
	public void Cat (bool v, int s)
	{
		if(cat != v)
		{
			if(v)
			{
				// Turns need 2 into a sixteenfold refill. cAction2 becomes 4+s, the code that
				// SetAction2 maps back to cat action s.
				states[2].coof *= -16;
				StartCoroutine(Action(5, null));
				Anim(5,s);
				Controller.SetAction(183,199);
				cAction2 = 4+s;
			}
			else
				states[2].coof *= -1.0f/16;
			
			cat = v;
		}
	}
	
	public void Shop (bool v)
	{
		Anim(2,0);
		StartCoroutine(Controller.GUIStat(false));
		StartCoroutine(CameraCont.use.Shop(v));
	}
	
	public IEnumerator Eat ()
	{
		// Saved before DisableAction clears it, so the previous action can resume after eating.
		int savedAction2 = cAction2;
		DisableAction();
		Anim(2,3);
		yield return new WaitForSeconds(1);
		
		// cEat picks the meal. Food type 1 randomly raises or lowers need 2 and shows a matching
		// message.
		if(Controller.data.cEat == 0)
		{
			yield return StartCoroutine(PlusStates(0,15));
			yield return StartCoroutine(PlusStates(2,-15));
		}
		else if(Controller.data.cEat == 1)
		{
			yield return StartCoroutine(PlusStates(0,20));
			if(Random.Range(0,2) == 1)
			{
				yield return StartCoroutine(PlusStates(2,10));
				Controller.helpText[1] = Localization.GetText(94);
			}
			else
			{
				yield return StartCoroutine(PlusStates(2,-10));
				Controller.helpText[1] = Localization.GetText(95);
			}
			Controller.helpText[0] = Localization.GetText(93);
		}
		else if(Controller.data.cEat == 2)
		{
			yield return StartCoroutine(PlusStates(0,25));
			yield return StartCoroutine(PlusStates(2,20));
		}
		else if(Controller.data.cEat == 3)
		{
			yield return StartCoroutine(PlusStates(0,50));
			yield return StartCoroutine(PlusStates(2,10));
		}
		else if(Controller.data.cEat == 4)
		{
			yield return StartCoroutine(PlusStates(0,80));
			yield return StartCoroutine(PlusStates(2,40));
		}
		
		// Resetting cEat stops a later call from repeating the same meal.
		Controller.data.cEat = 0;
		
		if(savedAction2 != 0)
			SetAction2(savedAction2);
		else
			Anim(2,0);
	}
	
	public IEnumerator PlusStates(int s, int n)
	{
		// Each step adds or subtracts 2592 and waits a frame, so n steps apply n times 2592 spread
		// over n frames. An n of zero only waits one frame.
		yield return new WaitForEndOfFrame();
		
		if(n > 0)
			for(int i = 0; i < n; i++)
			{
				states[s].current += 2592;
				yield return new WaitForEndOfFrame();
			}
		else
			for(int ii = 0; ii > n; ii--)
			{
				states[s].current -= 2592;
				yield return new WaitForEndOfFrame();
			}
	}
	
	public void PlusStateFromCurrent(float v, int s)
	{
		// Converts v percent of the current percentage into steps. With v at 50 and the need at 80
		// percent, that is 40 steps.
		StartCoroutine(PlusStates(s,(int)(v/100f*Percent(states[s]))));
	}

	public void DisableAction()
	{
		// Each toggle does nothing when already off, so repeated calls leave the rates unchanged.
		Work (false);
		Internet (false);
		Sleep (false);
		Games (false);
		Cat(false, 0);
		
		Controller.SetAction(null);
		cAction2 = 0;
	}
}
