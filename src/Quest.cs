/// <summary>
/// Serializable record of one quest: text fields, a progress counter with its ceiling, a level
/// number and a state that every construction starts as active.
/// </summary>
[System.Serializable]
public class Quest
{
	public string name;
	public string description;
	public string log;
	public int currentValue;
	public int maxValue;
	public string succesDialogue;
	public DialogQuest.QuestState state;
	public int levelID;

	public Quest( string name, string description, string log, int currentValue, int maxValue, string succesDialogue, int levelID )
	{
		this.name = name;
		this.description = description;
		this.log = log;
		this.currentValue = currentValue;
		this.maxValue = maxValue;
		this.succesDialogue = succesDialogue;
		this.levelID = levelID;
		state = DialogQuest.QuestState.active;
	}

	/// <summary>
	/// Zeroes only the counter; state and maxValue stay as they were.
	/// </summary>
	public void ReseQuestt()
	{
		currentValue = 0;
	}

	public void ReseQuestt( int current, int max )
	{
		state = DialogQuest.QuestState.active;
		currentValue = current;
		maxValue = max;
	}
}
