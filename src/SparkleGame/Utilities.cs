/*
 * Static helpers for the dialogue UI and for fading NGUI panels. The dialogue UI is looked up once
 * and cached; startConversation hides the HUD panel, records and starts the named conversation,
 * then pauses player and world and plays the start sound. The fade methods are coroutines that
 * must be run with StartCoroutine: each frame they move a panel's alpha by deltaTime times speed
 * until it reaches 0 or 1, toggling the panel's first child. The overloads taking a bool also grow
 * or shrink the panel's scale alongside the alpha.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using PixelCrushers.DialogueSystem;
using PixelCrushers;
using PixelCrushers.DialogueSystem.NGUI;

namespace SparkleGame
{
    public class Utilities
    {

        static NGUIDialogueUI _dialogueUI;
        static NGUIDialogueUI DialogueUI
        {
            get
            {
                // Unity's object truth test is false for destroyed objects as well as null, so the
                // lookup runs again if the cached UI was destroyed, for example by a scene change.
                if (!_dialogueUI)
                    _dialogueUI = UnityEngine.Object.FindObjectOfType<NGUIDialogueUI>();
                return _dialogueUI;
            }
        }
        
        
        public static void ShowPanel()
        {
            // The panel is shown first and the NPC subtitle is then activated explicitly, so the
            // subtitle is on even if showing the panel did not enable it.
            DialogueUI.dialogue.ShowPanel();

            DialogueUI.dialogue.npcSubtitle.SetActive(true);
        }

        public static void startConversation(string s)
        {

            // The HUD panel is hidden by zeroing its alpha, not by deactivating it, so a fade-in
            // coroutine can bring it back.
            UIPanel GUI = SparkleGameManager.PanelGUI;
            if (GUI)
                GUI.alpha = 0;


            // The conversation name is stored before the conversation starts, so it is already set
            // while the conversation runs.
            SparkleGameManager.instance.currentDialog = s;
            DialogQuest.Instance.StartConversation(s);


            SparkleGameManager.instance.isPlayerPaused = true;
            SparkleGameManager.instance.isWorldPaused = true;
            soundPlayer.instance.playSound(SparkleData.instance.data.startDialogSFX, soundPlayer.instance.defaultSettings, Vector3.zero);

        }

        public static IEnumerator ConversationStart()
        {
            // Waits half a second and then one more frame before finishing, with no other effect.
            yield return new WaitForSeconds(0.5f);
            yield return null;
        }

        public static IEnumerator fadeOutWindow(UIPanel panel, float speed)
        {
            while (true)
            {
                // The panel is checked every frame because it may be destroyed while the coroutine
                // is still running.
                if (!panel)
                    break;
                // At speed 2 a fully opaque panel reaches alpha 0 after about half a second of
                // frames.
                panel.alpha -= Time.deltaTime * speed;
                if(panel.alpha <= 0)
                {
                    // The panel needs at least one child, since GetChild(0) throws otherwise;
                    // panels flagged dontDisactiveOnFade keep that child active after they become
                    // invisible.
                    if(panel && !panel.dontDisactiveOnFade)
                        panel.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                    break;
                }
                yield return null;
            }
        }

        public static IEnumerator fadeInWindow(UIPanel panel, float speed)
        {
            while (true)
            {
                if (!panel)
                    break;
                // The child is activated on every frame rather than once, so it also comes back if
                // something disabled it mid-fade.
                panel.gameObject.transform.GetChild(0).gameObject.SetActive(true);

                panel.alpha += Time.deltaTime * speed;
                if (panel.alpha >= 1)
                    break;
                yield return null;
            }
        }

        public static IEnumerator fadeInWindow(UIPanel panel, float speed, bool t)
        {
            while(true)
            {
                if (!panel)
                    break;
                panel.gameObject.transform.GetChild(0).gameObject.SetActive(true);

                panel.alpha += Time.deltaTime * speed;
				// Scale grows by the same step as alpha, so a panel starting at scale 0 and alpha
				// 0 reaches 1 on both at about the same time.
				if(panel.transform.localScale.y<1)
				{
					Vector3 scale = panel.transform.localScale;
					scale.y += Time.deltaTime * speed;
					scale.x += Time.deltaTime * speed;
					scale.z += Time.deltaTime * speed;
					panel.transform.localScale = scale;
				}
                if (panel.alpha >= 1)
				{
					// Scale is snapped to exactly one on finish, which removes any overshoot left
					// by the last frame's step.
					panel.transform.localScale = Vector3.one;
                    break;
				}
                yield return null;
            }
        }

		public static IEnumerator fadeOutWindow(UIPanel panel, float speed, bool t)
		{
			while (true)
			{
				if (!panel)
					break;
				panel.alpha -= Time.deltaTime * speed;
				if(panel.transform.localScale.y> 0)
				{
					Vector3 scale = panel.transform.localScale;
					scale.y -= Time.deltaTime * speed;
					scale.x -= Time.deltaTime * speed;
					scale.z -= Time.deltaTime * speed;
					panel.transform.localScale = scale;
				}

				if (panel.alpha <= 0)
				{
					if(panel && !panel.dontDisactiveOnFade)
						panel.gameObject.transform.GetChild(0).gameObject.SetActive(false);
					
					// The fully faded panel is left at zero scale, which matches the starting
					// state the scaling fade-in grows from.
					panel.transform.localScale = Vector3.zero;
					break;
				}



				yield return null;
			}
		}



    }


}
