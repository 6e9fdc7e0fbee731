using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    MainMenuController menu;

    public MenuTests()
    {
        Scenes.Register();
        Host.LoadScene("Main");
        menu = Object.FindObjectOfType<MainMenuController>();
    }

    [Fact]
    public void PurchaseWithTooFewCoinsChangesNothing()
    {
        PlayerPrefs.SetInt("Coins", 400);
        Host.Frame();
        menu.VehicleControl(2);
        menu.PurchaseVehicle();
        Host.Frame();
        Assert.Equal(400, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(0, PlayerPrefs.GetInt("2"));
        Assert.True(menu.Buy.gameObject.activeSelf);
    }
}
