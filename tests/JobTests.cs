using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests : Harness
{
	[Fact]
	public void TitleScreenStartsManagersAndShowsFavourite()
	{
		Db.insertChara(7);
		Db.setData("NO", 7);
		Engine.Start(folder);
		Engine.Wait(1f);

		string log = Log();
		Assert.Matches(@"\[Sound\] voice_title\d? 1", log);
		Assert.Contains("[Sound] bgm_title", log);
		Assert.Contains("[Ad] i-mobile Icon show", log);
		Assert.Contains("[Ad] AdMob banner show", log);
		Assert.Contains("sprite=tohosd_9", Shown("ImageChara1"));
		Assert.Contains("sprite=tohosd_3", Shown("ImageChara2"));
		Assert.Equal("InputFieldName (0, 0) text=名無し", Shown("InputFieldName"));
		Assert.NotNull(Shown("ButtonStart"));
	}
}
