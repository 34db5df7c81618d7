using System.Linq;
using UnityEngine;
using Xunit;

public class GateTests
{
    [Fact]
    public void GateDrawsSevenDifferentSymbolsForBaalsAddress()
    {
        Game.Run("");
        Assert.Equal(7, GATE.BaalAdress.Distinct().Count());
        Assert.All(GATE.BaalAdress, key => Assert.InRange(key, 1, 26));
        Assert.Equal(GATE.BaalAdress, Enumerable.Range(1, 7).Select(i => Scene.Gate.BaalAdressUI.GetChild(i).GetComponent<KeyShow>().Key));
    }
}
