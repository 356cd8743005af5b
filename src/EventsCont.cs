/*
 * Picks and runs at most one random story event per in-game day, and routes the player's answers
 * back into saved game data. The Start coroutine filters the configured events into a candidate
 * list, draws one, and either runs it at once through MainEvent.Start or stores it as a pending
 * door knock. MainEvent.Start fills the help text and answer options. A chosen answer goes through
 * ChildEventStart, whose message can reach handlers here by SendMessage. EndEvent, NeighborLoan,
 * Spice and the other handlers record the outcome in data.events and close the door. cEvents and
 * cEvent hold the current pick, and EndEvent and OpenWindow read it later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Event
{
	public string name;
	public int nameNum;
}

[System.Serializable]
public class MainEvent : Event
{
	public int num;
	public string text;
	public int textNum;
	public bool textNewLine;
	public Texture tex;
	public int windowSize;
	public bool backButton;
	public bool bigButton;
	public bool autoAnswer;
	public bool blockButton;
	public ChildEvent[] answer;
	
	/// <summary>
	/// A nonzero nameNum or textNum replaces the inline string with localized text, and the name
	/// goes to the first help line before the text. With textNewLine set, "{0}" in the text becomes
	/// a line break, so "Hi{0}there" shows on two lines. An event with autoAnswer runs its first
	/// answer straight away and shows no options.
	/// </summary>
	public virtual void Start()
	{
		if(nameNum != 0)
			name = Localization.GetText(nameNum);
		Cont.use.helpText[0] = name;
		if(textNum != 0)
			text = Localization.GetText(textNum);
		if(textNewLine)
			Cont.use.helpText[1] = string.Format(text, "\n");
		else
			Cont.use.helpText[1] = text;
		if(windowSize > 0)
			Cont.use.SetEventOption(windowSize, backButton);
		Cont.use.blockButton = blockButton;
		Cont.use.SetTex(tex);
		if(answer.Length > 0)
			if(!autoAnswer)
			{
				Cont.use.SetOption(answer);
				Cont.use.bigOptionButton = bigButton;
			}
			else
				EventsCont.use.ChildEventStart(answer[0]);
	}
}

[System.Serializable]
public class MainEventWithConditions : MainEvent
{
	/// <summary>
	/// Each vector is (index into data.events, value, mode); CheckEventCondition rejects the event
	/// if mode 0 finds the value equal, or mode 1 finds it different. additionCondition 0 adds
	/// nothing, 1 needs the window closed, and 2 needs no food ordered or held. Either bound of
	/// timeLimit can be 0 to disable it.
	/// </summary>
	public Vector3[] previousEventCheck;
	public int additionCondition;
	public int minMoney;
	public float minAllTime;
	public Vector2 timeLimit;
	public bool door;
	public bool loan;
}

[System.Serializable]
public class ChildEvent : Event
{
	public Font font;
	public string message;
	public int messageNum;
	public int money;
	public int minusMoodPercent;
	public string answer;
	public int answerNum;
}

[System.Serializable]
public class Loan
{
	public int num;
	public float timer;
}

[System.Serializable]
public class LoanOption : Loan
{
	public int money;
	public int win;
	public float coof;
}

[System.Serializable]
public class EventsCont : MonoBehaviour
{
	public static EventsCont use;
	public MainEventWithConditions[] events;
	public LoanOption[] loans;
	/// <summary>
	/// Holds at most ten candidates, so eligible events after the tenth are never drawn.
	/// </summary>
	MainEventWithConditions[] cEvents = new MainEventWithConditions[10];
	int cEvent;
	bool[] eventCondition;
	
	public IEnumerator Start ()
	{
		use = this;
		yield return new WaitForEndOfFrame();
		// Runs only when no door event is pending, no event has run today (time[1]) and the player
		// is alive.
		if(Cont.use.data.doorEvent == 0 && Cont.use.data.lastEventDay != TimeCont.use.time[1] && !Cont.use.player.dead)
		{
			yield return new WaitForSeconds(Random.Range(3, 10));
			int limit = 0;
			// Must be built before CheckEventCondition runs, because that method reads it.
			eventCondition = new bool[2] { !Cont.use.data.windowOpen, !Cont.use.data.eat.order && !Cont.use.data.eat.stat};
			for(int i = 0; i < events.Length && limit < cEvents.Length; i++)
				if(CheckEventCondition(events[i].previousEventCheck, events[i].additionCondition))
					if(events[i].loan && Cont.use.data.loan.num == 0 || !events[i].loan)
						if(Cont.use.data.money >= events[i].minMoney)
							if(Cont.use.data.allTime >= events[i].minAllTime)
								if( events[i].timeLimit.x == 0 || events[i].timeLimit.x <= TimeCont.use.time[2] )
									if( events[i].timeLimit.y == 0 || events[i].timeLimit.y >= TimeCont.use.time[2] )
									{
										cEvents[limit] = events[i];
										// events[i] is the same object as cEvents[limit], so num
										// is written onto the configured event. It is 1-based so
										// that doorEvent 0 can mean "nothing pending".
										cEvents[limit].num = i + 1;
										limit++;
									}
			Debug.Log(limit);
			if(limit > 0)
			{
				// The integer Range excludes the upper bound, so the result is 0..limit-1.
				cEvent = Random.Range(0, limit);
				if(Cont.use.shop)
					Cont.use.player.Shop(false);
				// A door event is only announced here and is not started. Its 1-based num is saved
				// so that a later Start can rebuild it.
				if(cEvents[cEvent].door)
				{
					Cont.use.data.doorEvent = cEvents[cEvent].num;
					Cont.use.DoorKnockText();
				}
				else
					cEvents[cEvent].Start();
				Cont.use.data.lastEventDay = TimeCont.use.time[1];
			}
		}
		else if(Cont.use.data.doorEvent != 0)
		{
			// cEvent keeps its default 0, so later reads of cEvents[cEvent] reach this restored
			// door event.
			cEvents = new MainEventWithConditions[1];
			cEvents[0] = events[Cont.use.data.doorEvent - 1];
		}
	}
	
	/// <summary>
	/// For example, (3, 1, 1) returns false unless data.events[3] equals 1.
	/// </summary>
	public bool CheckEventCondition(Vector3[] v, int condition)
	{
		if(condition != 0 && !eventCondition[condition - 1])
			return false;
		for(int i = 0; i < v.Length; i++)
			if(Cont.use.data.events[(int)v[i].x] == v[i].y && v[i].z == 0
				|| Cont.use.data.events[(int)v[i].x] != v[i].y && v[i].z == 1)
				return false;
		return true;
	}
	
	/// <summary>
	/// Every field works as an optional trigger. The answer string only switches the reply on, and
	/// the shown text comes from answerNum.
	/// </summary>
	public void ChildEventStart(ChildEvent v)
	{
		if(v.message != string.Empty)
			SendMessage(v.message, v.messageNum);
		
		if(v.money != 0)
			StartCoroutine(Cont.use.Purchase(v.money));
		if(v.minusMoodPercent != 0)
			Cont.use.player.PlusStateFromCurrent(-v.minusMoodPercent, 2);
		if(v.answer != string.Empty)
		{
			Cont.use.helpText[1] = Localization.GetText(v.answerNum);
			Cont.use.SetOption(null);
		}
	}
	
	public void LoanYes(int v)
	{
		NeighborLoan(true, v);
	}
	public void LoanNo(int v)
	{
		NeighborLoan(false, v);
	}
	/// <summary>
	/// Counts the finish in data.events[v]. The log shows the event picked in Start, whatever v is.
	/// </summary>
	public void EndEvent(int v)
	{
		Cont.use.data.events[v]++;
		Debug.Log("End event: " + cEvents[cEvent].name);
		Cont.use.blockButton = false;
		StartCoroutine(CloseDoor(v));
	}
	
	/// <summary>
	/// num selects loans[num]. Accepting writes 1 to events[num] and stores loan.num as num + 1,
	/// which blocks other loan events in Start until it returns to 0. Refusing writes 2. Accepting
	/// loan 0 also resets events[2].
	/// </summary>
	public void NeighborLoan(bool stat, int num)
	{
		Cont.use.data.doorEvent = 0;
		if(stat)
		{
			if(num == 0)
				Cont.use.data.events[2] = 0;
			Cont.use.data.events[num] = 1;
			Cont.use.data.loan.num = num + 1;
			Cont.use.data.loan.timer = loans[num].timer;
		}
		else
			Cont.use.data.events[num] = 2;
		
		Cont.use.blockButton = false;
		Cont.use.door.Close();
	}
	
	public IEnumerator OpenWindow()
	{
		Cont.use.ResetText();
		yield return new WaitForEndOfFrame();
		Debug.Log("test", GameObject.Find("/Room/Window"));
		GameObject.Find("/Room/Window").SendMessage("Click", Vector3.zero);
		// Waits frame by frame until the window click has opened the window, then closes event 3.
		while(!Cont.use.data.windowOpen)
			yield return new WaitForEndOfFrame();
		Cont.use.helpText[0] = cEvents[cEvent].name;
		Cont.use.helpText[1] = Localization.GetText(149);
		EndEvent(3);
	}
	
	/// <summary>
	/// Leaves the door open until the help title is cleared, so the player can still read the
	/// reply. Non-door events skip this.
	/// </summary>
	public IEnumerator CloseDoor(int v)
	{
		Cont.use.blockButton = false;
		if( events[v].door )
		{
			while( Cont.use.helpText[0] != string.Empty )
				yield return new WaitForEndOfFrame();
			Cont.use.door.Close();
		}
	}
	
	public void Spice() // Номер события со специей
	{
		// Writes the state directly instead of calling EndEvent, so this counter is not
		// incremented.
		Cont.use.data.events[6] = 2;
		StartCoroutine(CloseDoor(6));
	}
	
	public void RollGift() // Номер события с подарком
	{
		StartCoroutine(Cont.use.player.PlusStates(2, 50));
		Cont.use.data.eat.stat = true;
		Cont.use.data.cEat = 2;
		Cont.use.eatBag.SetActive(true);
		EndEvent(8);
	}
	
	public void SocInterview()
	{
		StartCoroutine(Cont.use.player.PlusStates(2, 10));
		EndEvent(10);
	}
}
