/*
 * Two tests check save round trips. The first saves, overwrites and loads slot text under a fresh
 * temporary save root, then checks that nothing unexpected was logged. The second checks that
 * vectors are written with a dot decimal point under a comma-decimal culture.
 */
using System.Globalization;
using System.IO;
using System.Threading;
using SparkleGame;
using UnityEngine;
using Xunit;

public class J21J22SaveStreamTests
{
	[Fact]
	public void J21_SaveThenLoadGivesTheTextBackAndAMissingFileGivesEmpty()
	{
		TestHost.Reset();
		nn.fs.SaveData.root = Path.Combine(Path.GetTempPath(), "sparkle-test-nn");
		// A leftover folder from an earlier run could hold Slot_9.
		if (Directory.Exists(nn.fs.SaveData.root))
			Directory.Delete(nn.fs.SaveData.root, true);

		SwitchSave save = new GameObject("SwitchSave").AddComponent<SwitchSave>();
		save.initialize();

		SwitchSave.Save("Slot_0", "{\"name\":\"Nemo\",\"level\":3}");
		Assert.Equal("{\"name\":\"Nemo\",\"level\":3}", SwitchSave.Load("Slot_0"));
		// Saving over an existing file replaces the text, even with a shorter one.
		SwitchSave.Save("Slot_0", "short");
		Assert.Equal("short", SwitchSave.Load("Slot_0"));
		Assert.Equal(string.Empty, SwitchSave.Load("Slot_9"));
		TestHost.AssertClean();
	}

	[Fact]
	public void J22_VectorsAreWrittenInvariantAndReadBackEqual()
	{
		CultureInfo before = Thread.CurrentThread.CurrentCulture;
		CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		// With this culture, culture-sensitive formatting would write 1.5 as "1,5".
		Thread.CurrentThread.CurrentCulture = comma;
		try
		{
			Vector3 v = new Vector3(1.5f, -2.25f, 0.1f);

			MemoryStream stream = new MemoryStream();
			using (GameStreamWriter writer = new GameStreamWriter(stream))
				writer.WriteLine(v);
			// The writer may start with a byte order mark, and it puts each component on its own
			// line.
			string[] written = System.Text.Encoding.UTF8.GetString(stream.ToArray()).TrimStart('\uFEFF').Split('\n');
			Assert.Equal("1.5", written[0].Trim());
			Assert.Equal("-2.25", written[1].Trim());
			Assert.Equal("0.1", written[2].Trim());

			sMath math = new sMath();
			// sMath joins the components with commas, so a comma decimal would make this string
			// ambiguous.
			Assert.Equal("1.5,-2.25,0.1", math.writeVector3(v));
			Assert.Equal(v, math.getVector3(math.writeVector3(v)));
		}
		finally
		{
			// Restored even on failure so later tests run under the original culture.
			Thread.CurrentThread.CurrentCulture = before;
		}
	}
}
