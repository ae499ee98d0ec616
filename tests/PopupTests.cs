/*
 * Drives the update and custom popups through their buttons and reads Play.output to check the
 * text each popup shows and whether a press opens a link.
 */
using System.IO;
using TheNextFlow.UnityPlugins;
using Xunit;

public class PopupTests
{
	const string storePage = "OpenURL https://play.google.com/store/apps/details?id=com.example.foodcourt";

	[Fact]
	public void NewVersionDialogsShowTheVersionAndOpenTheStorePageOnUpdateOnly()
	{
		// Seeding the prefs file with a Version entry of 2.1 makes that number appear in the popup
		// text.
		string prefs = Path.GetTempFileName();
		File.WriteAllText(prefs, "Version\t2.1\n");
		Play.Run(prefs);
		GameSetting.showHasNewVersionAskToUpdatePopup();
		MobileNativePopups.Press("Don't Update");
		Assert.Contains("(2.1) is avaiable. Would you like", Play.output.ToString());
		Assert.DoesNotContain("OpenURL", Play.output.ToString());
		GameSetting.showHasNewVersionAskToUpdatePopup();
		MobileNativePopups.Press("Update");
		Assert.Contains(storePage, Play.output.ToString());

		// Running again on the same prefs file keeps the version but starts a fresh output, so the
		// store line checked next can only come from the force popup.
		Play.Run(prefs);
		GameSetting.showHasNewVersionForceUpdatePopup();
		MobileNativePopups.Press("Update");
		Assert.Contains(storePage, Play.output.ToString());
	}

	[Fact]
	public void CustomPopupOpensItsUrlOnYesAndNothingOnNo()
	{
		Play.Run();
		GameSetting.customPopup("Title", "Content", "https://example.com/news");
		MobileNativePopups.Press("No");
		Assert.DoesNotContain("OpenURL", Play.output.ToString());
		GameSetting.customPopup("Title", "Content", "https://example.com/news");
		MobileNativePopups.Press("Yes");
		Assert.Contains("OpenURL https://example.com/news", Play.output.ToString());
	}
}
