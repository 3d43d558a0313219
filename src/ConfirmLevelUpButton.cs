/*
 * On click, has the gene mixer create a gene, refreshes the stats labels and genotype dots, and
 * only after that saves the current game.
 */
#region Using

using UnityEngine;

#endregion


public class ConfirmLevelUpButton : MonoBehaviour
{
	#region Fields

	public geneMixer geneMixer;

	public printStats printStat;

	public genotypeDraw genotype;

	#endregion

	#region Methods

	public void OnClickLevelUp()
	{
		this.geneMixer.createGene();
		printStat.updateLabels();
		genotype.updateGeneDots();
        SparkleGame.saveGameManager.saveCurrentGame();
	}

	#endregion
}
