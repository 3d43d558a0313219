/*
 * Persistent singleton pool of effect objects. Start fills the collect and levelUp pools with 15
 * inactive instances each. Get reuses the first inactive instance of the requested type by moving,
 * activating and playing it. When none is free, Get adds a new one to the pool. Destroyed entries
 * are dropped while searching. Nothing here deactivates an effect, so an instance becomes free
 * again only when something else deactivates it.
 */
#region Using

using System.Collections.Generic;
using UnityEngine;

#endregion


public class ObjectPooler : MonoBehaviour
{
    #region Fields

    /// <summary>
    /// Each prefab is instantiated and its EffectController looked up in its children. The pool
    /// stores that controller, which may sit below the prefab's root.
    /// </summary>
    public GameObject FX_Collect;

    public GameObject FX_levelUp;

    public GameObject FX_geneCreation;

    public GameObject FX_killingAI;

    /// <summary>
    /// Only collect and levelUp have pools. Get returns null for geneCreation and killingAI.
    /// </summary>
    public enum ObjectType
    {
        collect,

        levelUp,

        geneCreation,

        killingAI
    }

    public List<EffectController> collect = new List<EffectController>();

    public List<EffectController> levelUP = new List<EffectController>();

    #endregion

    #region Properties

    public static ObjectPooler Instance
    {
        get;

        private set;
    }

    #endregion

    #region Methods

    private void Awake()
    {
        // A second pooler destroys itself, so Instance stays the first one, which is kept across
        // scene loads.
        if (Instance)
        {
            Destroy(this.gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(this.gameObject);
    }


    private void Start()
    {
        // Each pass adds one collect and one levelUp effect, giving 15 of each. Each is
        // deactivated so Get treats it as free.
        for (int i = 0; i < 15; i++)
        {
            EffectController e = Instantiate(this.FX_Collect, transform).GetComponentInChildren<EffectController>();
            this.collect.Add(e);
            e.gameObject.SetActive(false);
            e = Instantiate(this.FX_levelUp, transform).GetComponentInChildren<EffectController>();
            this.levelUP.Add(e);
            e.gameObject.SetActive(false);
        }
    }

    public GameObject Get(ObjectType type, Vector3 position)
    {
        EffectController effect = null;

        switch (type)
        {
            case ObjectType.collect:

                for (int i = 0; i < this.collect.Count; i++)
                {
                    // A destroyed controller compares equal to null. It is removed and i is
                    // stepped back so the entry that moved into slot i is not skipped. For
                    // example, with [destroyed, free], i=0 removes the first, i goes to -1 then 0,
                    // and the free one is returned.
                    if (this.collect[i] == null)
                    {
                        this.collect.RemoveAt(i--);
                    }
                    else if (!this.collect[i].gameObject.activeInHierarchy)
                    {
                        // Detaching and reattaching keeps the effect under the pooler but makes it
                        // the last child.
                        this.collect[i].transform.SetParent(null);
                        this.collect[i].transform.SetParent(transform);
                        this.collect[i].transform.position = position;
                        this.collect[i].gameObject.SetActive(true);
                        this.collect[i].Play();
                        return this.collect[i].gameObject;
                    }
                }

                // No free entry, so the pool grows by one instance, which is placed, played and
                // returned.
                effect = Instantiate(this.FX_Collect, transform).GetComponentInChildren<EffectController>();
                this.collect.Add(effect);
                effect.transform.position = position;
                effect.Play();
                return effect.gameObject;

            case ObjectType.levelUp:

                for (int i = 0; i < this.levelUP.Count; i++)
                {
                    if (this.levelUP[i] == null)
                    {
                        // Same removal and step-back as in the collect pool.
                        this.levelUP.RemoveAt(i--);
                    }
                    else if (!this.levelUP[i].gameObject.activeInHierarchy)
                    {
                        this.levelUP[i].transform.SetParent(null);
                        this.levelUP[i].transform.SetParent(transform);
                        this.levelUP[i].transform.position = position;
                        this.levelUP[i].gameObject.SetActive(true);
                        this.levelUP[i].Play();
                        return this.levelUP[i].gameObject;
                    }
                }

                effect = Instantiate(this.FX_levelUp, transform).GetComponentInChildren<EffectController>();
                this.levelUP.Add(effect);
                effect.transform.position = position;
                effect.Play();
                return effect.gameObject;

            // These types have no pool and fall through to return null.
            case ObjectType.geneCreation:
                break;

            case ObjectType.killingAI:
                break;

            default:
                break;
        }

        return null;
    }

    #endregion
}
