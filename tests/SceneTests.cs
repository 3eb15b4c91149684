// The host's scenes: the logo, login, the store list, the sign light.
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests : GameTest
{
	[Fact]
	public void CompanyLogoTurnsRedAndReachesTitleAfterAboutSixSeconds()
	{
		Run("load CompanyLogo", "wait 4.5");
		Camera camera = Widget<Camera>("m_uiCamera");
		// At 4.5 s the logo is hidden and the background has turned red; Title follows between 4.5
		// and 6.2 s.
		Assert.Equal(0.6640625f, camera.backgroundColor.r);
		Assert.True(camera.backgroundColor.g < 0.3f);
		Assert.False(Widget<UISprite>("m_sprLogo").enabled);
		Assert.Equal("CompanyLogo", Scene);
		Run("wait 1.7");
		Assert.Equal("Title", Scene);
	}

	[Fact]
	public void LoginFadesInAndItsButtonFadesOutToLobby()
	{
		Run("load Login", "wait 1.1");
		Assert.False(Widget<UITexture>("m_texFade").enabled);
		Run("tap OnClickLoginButton", "wait 0.5");
		// Half-way through the button's fade the alpha is about 0.5, checked to one decimal.
		Assert.Equal(0.5f, Widget<UITexture>("m_texFade").alpha, 1);
		Run("wait 0.6");
		Assert.Equal("Lobby", Scene);
	}

	[Fact]
	public void LobbyListsEveryWeaponInARow()
	{
		Run("load Lobby", "wait 0.1");
		Transform grid = GameObject.Find("Grid").transform;
		// 23 rows lie 340 apart along x, so the last, index 22, sits at 7480.
		Assert.Equal(23, grid.childCount);
		GameObject objRow = grid.GetChild(22).gameObject;
		Assert.Equal(new[] { "Sniper Rifle II", "", "0" }, objRow.GetComponentsInChildren<UILabel>().Select(l => l.text));
		Assert.Equal(new[] { "Gun_sniperrifle", "ui_gold" }, objRow.GetComponentsInChildren<UISprite>().Select(s => s.spriteName));
		Assert.Equal("ib_Sniper Rifle II", objRow.GetComponentInChildren<UIButton>().name);
		Assert.Equal("UI Root", objRow.GetComponentInChildren<UIButtonMessage>().target.name);
		Assert.Equal(22 * 340f, grid.GetChild(22).localPosition.x);
	}

	[Fact]
	public void SignLightBlinksBetweenHalfAndOneAndAHalf()
	{
		StartStage(1, false);
		Light light = GameObject.Find("SignLight").GetComponent<Light>();
		float fMin = 9f, fMax = 0f;
		// Over 36 frames the light reaches exactly 0.5 and 1.5 and nothing outside them.
		for (int i = 0; i < 36; i++)
		{
			Frame.Step(Host.FRAME);
			fMin = System.Math.Min(fMin, light.intensity);
			fMax = System.Math.Max(fMax, light.intensity);
		}
		Assert.Equal(0.5f, fMin);
		Assert.Equal(1.5f, fMax);
	}
}
