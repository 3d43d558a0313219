/*
 * Data for one quest log entry: its anchor, panel, title and progress labels, sprite, text,
 * current and value numbers, and the Quest it shows.
 */
#region Using

using UnityEngine;

#endregion


public class QuestLogHolder : MonoBehaviour
{
    #region Fields

    public UIAnchor anchor;

    public UIPanel panel;

    public UILabel title;

    public UILabel progress;

    public string text;

    public int current;

    public int value;

    public UISprite sprite;

    public Quest quest;

    #endregion
}
