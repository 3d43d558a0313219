/*
 * Switches quest objects on. Start objects go on while the quest named by the
 * DS_startConversationOnDestroy on this object is active, and OnWin turns on the end objects.
 */
using UnityEngine;

public class NewQuestInit : MonoBehaviour
{
    DS_startConversationOnDestroy conversationOnDestroy;
    public GameObject[] onStartActivate;
    public GameObject[] onEndActivate;
    /// <summary>
    /// When true, Activate runs each time this object is enabled, bringing the start objects back.
    /// </summary>
    public bool needRestore = false;

    private void Awake()
    {
        // Activate reads questNameToUpdate from this component, so the component must be on the
        // same GameObject.
        conversationOnDestroy = GetComponent<DS_startConversationOnDestroy>();
    }

    private void OnEnable()
    {
        if (needRestore == false)
            return;
        Activate();
    }

    /// <summary>
    /// Turns on the start objects while the quest named by conversationOnDestroy.questNameToUpdate is
    /// active, matching by name.
    /// </summary>
    public void Activate()
    {
        for (int i = 0; i < SparkleGameManager.instance.currentGameBlock.activeQuest.Count; i++)
        {
            if (SparkleGameManager.instance.currentGameBlock.activeQuest[i].name == conversationOnDestroy.questNameToUpdate && SparkleGameManager.instance.currentGameBlock.activeQuest[i].state == DialogQuest.QuestState.active)
            {
                // Several matching entries just switch the same objects on again.
                for (int j = 0; j < onStartActivate.Length; j++)
                {
                    onStartActivate[j].SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Objects are only switched on here, never off.
    /// </summary>
    public void OnWin()
    {
        for (int j = 0; j < onEndActivate.Length; j++)
        {
            onEndActivate[j].SetActive(true);
        }
    }
}
