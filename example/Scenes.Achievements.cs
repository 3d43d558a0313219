using UnityEngine;

// 04_gameMenu: the achievements menu; 01_gameInit: the notification that an unlock shows.
public static partial class Scenes
{
	static partial void GameMenuAchievements(GameObject menu)
	{
		GameObject list = Make("Achivements_scrollView", menu);
		GameObject row = Make("Window_achivement", list);
		Add<UIAnchor>("Anchor", row);
		Label("Achivement_label", row, "");
		Label("Achivement_description", row, "");
		Add<UISprite>("achivementSprite", row);
	}

	// In the persistent GAME: a loaded game syncs the platform's achievements before the game menu
	// is up.
	static void AchievementNotification(GameObject game)
	{
		UIPanel notification = Add<UIPanel>("Achivement_Notification", game);
		notification.alpha = 0;
		GameObject anchor = Make("Anchor", notification.gameObject);
		Add<UISprite>("achivementIco", anchor);
		Label("achivementName", anchor, "");
	}
}
