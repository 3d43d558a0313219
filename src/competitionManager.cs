/*
 * Runs a collecting contest between the player and competitors. Start counts SparkleCollectable
 * children as the points available, finds two UI bars by name and shows the competition panel.
 * Each point call updates the bars' target widths, and Update eases the bars toward those targets.
 * Once all points are claimed, the result triggers a success or failure call, and a player win
 * unlocks achievements by share.
 */
using UnityEngine;

public class competitionManager : MonoBehaviour
{
	public static competitionManager instance;
	public int pointsAvailable;
	public int playerPoints;
	public int competitorsPoints;

	UISprite bar_player;
	UISprite bar_competitors;

	public SparkleActionManager managerToCall;

	int playerBarLength = 2;
	int competitorsBarLength = 2;

	public string successCall = string.Empty;
	public string failureCall = string.Empty;

	void Start ()
	{
		// This instance is set here and cleared in finish, so the static reference is null after
		// the contest ends.
		instance = this;
		SparkleCollectable[] collectables = transform.GetComponentsInChildren<SparkleCollectable>();
		pointsAvailable = collectables.Length;

		bar_player = GameObject.Find("competitionBar_player").GetComponent<UISprite>();
		bar_competitors = GameObject.Find("competitionBar_competitors").GetComponent<UISprite>();

		playerBarLength = 2;
		competitorsBarLength = 2;

		StartCoroutine(SparkleGame.Utilities.fadeInWindow(SparkleGameManager.PanelCompetition, 3));
	}

	void Update ()
	{
		bar_player.SetDimensions((int)Mathf.Lerp(bar_player.width, playerBarLength, Time.deltaTime*3), bar_player.height);
		bar_competitors.SetDimensions((int)Mathf.Lerp(bar_competitors.width, competitorsBarLength, Time.deltaTime*3), bar_competitors.height);
	}

	public void playerPoint()
	{
		playerPoints++;
		adjustUI();
		checkResults();
	}

	public void competitorsPoint()
	{
		competitorsPoints++;
		adjustUI();
		checkResults();
	}

	public void adjustUI()
	{
		// Integer width step per point, plus one step as a baseline: with 10 points x is 130, so 4
		// points give a width of 650.
		int x = 1300/pointsAvailable;
		playerBarLength = playerPoints*x+x;
		competitorsBarLength = competitorsPoints*x+x;
	}

	public void checkResults()
	{
		if (playerPoints+competitorsPoints >= pointsAvailable)
		{
			finish();
		}
	}

	public void finish()
	{
		if (playerPoints > competitorsPoints)
		{
			if (managerToCall)
			{
				managerToCall.call(successCall);
			}

			SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.Competitor);

			// The thresholds stack: 8 of 10 points gives 0.8, which unlocks ToughGuy, Duramen and
			// LikeABoss together.
			if ((float)playerPoints/(float)pointsAvailable >= 0.6f)
				SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.ToughGuy);

			if ((float)playerPoints/(float)pointsAvailable >= 0.7f)
				SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.Duramen);

			if ((float)playerPoints/(float)pointsAvailable >= 0.8f)
				SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.LikeABoss);
		}
		else
		{
			if (managerToCall)
			{
				managerToCall.call(failureCall);
			}
		}
		StartCoroutine(SparkleGame.Utilities.fadeOutWindow(SparkleGameManager.PanelCompetition, 3));
		instance = null;
	}
}
