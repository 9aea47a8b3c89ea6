/*
 * Checks combat rules at two levels: a play test in the Combat scene buffs the Hero, trades blows
 * with the Monster and compares HP losses with Kept, the share of a hit left after defence 200;
 * the other tests build NCDenf, MCHurt, NCAnnex and NCProperty directly to check camp friendship,
 * the hurt roll, point-and-factor arithmetic and the summing of lasting buffs.
 */
using Player;
using UnityEngine;
using Xunit;

public class CombatTests
{
    static CombatUnit Unit(string _name)
    {
        return Game.Find(_name).GetComponent<CombatUnit>();
    }

    // DD at denf 200: 0.05 + 0.9 * 200 / 2200.
    const float Kept = 1 - (0.05f + 0.9f * 200 / 2200);

    [Fact]
    public void EdgeHurtsOtherCampOnlyAndBuffComesAndGoes()
    {
        Play.Start("Combat");
        Play.Do("click Buff", "tap Hero", "tap Hero");
        // the Hero's edge has passed the Ally's body: same camp, no hurt
        Assert.Contains("Hero/buff: att=50,0.2 for 2 s", Game.Screen());
        Assert.Contains("Ally/status: ctSand x 2 HP 1000.0", Game.Screen());
        Play.Do("tap Hero", "wait 0.1");
        // both edges hit the other's body: the buffed Hero (100 + 50) * 1.2, the Monster 100
        Assert.InRange(1000 - Unit("Monster").HP, 180 * Kept * 0.9f, 180 * Kept * 1.1f);
        Assert.InRange(1000 - Unit("Hero").HP, 100 * Kept * 0.9f, 100 * Kept * 1.1f);
        Assert.Equal(1000, Unit("Ally").HP);
        Assert.Equal("Hero", Unit("Monster").TargetGO.name);   // the detector's nearest
        Play.Do("wait 2");
        // The buff lasts 2 s, so after waiting 2 s it is gone and the Hero's attack shows no bonus
        // again.
        Assert.Null(Game.Find("buff"));
        Assert.Contains("Hero/status: ctSand x 3 HP", Game.Screen());
        Assert.Contains("buffs att 0,0", Unit("Hero").status.text);
    }

    [Fact]
    public void CampFriendship()
    {
        // Sand and Enemy are friends with their own side only, Naan with nobody, a missing unit never.
        Assert.True(NCamp.CampFriend(NCamp.CampType.ctSand, NCamp.CampType.ctSand));
        Assert.False(NCamp.CampFriend(NCamp.CampType.ctSand, NCamp.CampType.ctEnemy));
        Assert.False(NCamp.CampFriend(NCamp.CampType.ctNaan, NCamp.CampType.ctNaan));
        Assert.False(NCamp.CampFriend(null, null));
    }

    [Theory]
    [InlineData(100, 0, 0, 0.05f)]
    [InlineData(100, 0.5f, 2000, 0.5f)]
    public void HurtIsAttackLessDefenceTimesNinetyToHundredTenPercent(float _att, float _cmt, float _denf, float _dd)
    {
        Random.InitState(1);
        NCDenf denf = new NCDenf { denf = _denf };
        // Both rows fit DD = 0.05 + 0.9 * denf / (denf + 2000): denf 0 gives 0.05, and denf 2000
        // gives 0.05 + 0.45 = 0.5.
        Assert.Equal(_dd, denf.DD, 4);
        float hp = _att * (1 + _cmt) * (1 - _dd);
        for (int i = 0; i < 20; i++)
        {
            MCHurt hurt = new MCHurt(new NCATT(_att, _cmt), denf);
            // Second row worked: 100 * 1.5 * (1 - 0.5) = 75, so each roll must land between 67.5
            // and 82.5.
            Assert.InRange(hurt.HP, hp * 0.9f, hp * 1.1f);
            Assert.Equal(_cmt > 0, hurt.IsCrt);
        }
    }

    [Fact]
    public void AnnexArithmeticAndText()
    {
        NCAnnex a = "10,0.1";
        NCAnnex b = "5,0.2";
        NCAnnex sum = a + b;
        Assert.Equal(15, sum.Point, 4);
        Assert.Equal(0.3f, sum.Factor, 4);
        // As a float an annex is its point times one plus its factor: 15 * 1.3 = 19.5.
        Assert.Equal(19.5f, sum, 4);                  // points and factors add apart
        Assert.Equal("15,0.3", sum.ToString());
        Assert.Equal(new NCAnnex(5, 0), (NCAnnex)"5"); // a missing factor is 0
        Assert.Equal(new NCAnnex(0, 0), (NCAnnex)"x,y");
        Assert.Equal(NCAnnexType.att, NCAnnex.StrToAT("ATT"));
        Assert.Equal(NCAnnexType.atNULL, NCAnnex.StrToAT("power"));
    }

    [Fact]
    public void PropertySumsLastingBuffsByType()
    {
        NCProperty property = new GameObject("unit").AddComponent<NCProperty>();
        int first = property.Add("att=10,0.2;denf=5;power=3");
        int second = property.Add("att=5");
        // Each Add returns a nonzero handle, different per call, that Remove later takes; the
        // unknown power entry is skipped while att and denf are kept.
        Assert.True(first > 0 && second > 0 && first != second);
        Assert.Equal(new NCAnnex(15, 0.2f), property[NCAnnexType.att]);
        Assert.Equal(new NCAnnex(5, 0), property[NCAnnexType.denf]);
        property.Remove(first);
        Assert.Equal(new NCAnnex(5, 0), property[NCAnnexType.att]);
        Assert.Equal(NCAnnex.Enmpty, property[NCAnnexType.denf]);
        Assert.Equal(0, property.Add("power=3"));   // no known type: not added
    }
}
