using System.Collections.Generic;
using SparkleGame;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveSlotTests
{
	[Fact]
	public void SlotNamesGiveTheirNumberAndTheFirstFreeSlot()
	{
		Assert.Equal(7, saveGameManager.getSlotFromFile("Slot_7", 0));
		Assert.Equal(3, saveGameManager.getSlotFromFile("settings", 3));

		Assert.Equal(1, saveGameManager.getFreeSlotNow(new List<string> { "Slot_0", "Slot_2" }));
		// A name that is not a slot reads as slot 0, so slot 0 counts as used.
		Assert.Equal(1, saveGameManager.getFreeSlotNow(new List<string> { "settings" }));

		List<string> all = new List<string>();
		for (int i = 0; i < 20; i++)
			all.Add("Slot_" + i);
		Assert.Equal(20, saveGameManager.getFreeSlotNow(all));
	}
}
