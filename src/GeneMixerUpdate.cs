/*
 * Re-initialises the gene mixer under the gene mixer panel, then asks the stats window and the
 * genotype dots root to refresh. Each lookup is cached after it first succeeds.
 */
#region Using
using UnityEngine;
#endregion


public class GeneMixerUpdate : MonoBehaviour
{
    #region Fields
	private geneMixer _gene;
	private GameObject _windowStat;
	private GameObject _genotypePlanesRoot;
	#endregion

	#region Methods
    public void InitGene()
    {
    	try
    	{
			if (!_gene)
			{
				_gene = SparkleGameManager.PanelGeneMixer.GetComponentInChildren<geneMixer>();
			}

			_gene.Init();

			if (!_windowStat)
			{
				_windowStat = GameObject.Find("Window_Stats");
			}

			// DontRequireReceiver ignores a missing method, but a missing object throws. The catch
			// logs any exception here, including one from Init, as the same gene mixer error.
			_windowStat.SendMessage("updateLabels", gameObject, SendMessageOptions.DontRequireReceiver);

			if (!_genotypePlanesRoot)
			{
				_genotypePlanesRoot = GameObject.Find("genotypePlanesRoot");
			}

			_genotypePlanesRoot.SendMessage("updateGeneDots", gameObject, SendMessageOptions.DontRequireReceiver);
    	}
		catch
		{
			Debug.LogError("Gene Mixer not found!");
		}
    }
	#endregion
}
