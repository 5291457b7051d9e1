using UnityEngine;
using Xunit;

// ScoreController.DoScore's rules, called as Meteoroid.OnCollisionEnter calls it.
public class ScoreRuleTests : Game {
	readonly ScoreController scores;

	public ScoreRuleTests() {
		EnterGame();
		scores = GameObject.FindGameObjectWithTag("ScoreController").GetComponent<ScoreController>();
	}

	internal static Transform Blast(string tag, int chain, float size, float distance) {
		GameObject go = new GameObject("Blast");
		go.tag = tag;
		Detonate d = go.AddComponent<Detonate>();
		d.enabled = false;
		d.PlayerOrigin = true;
		d.OriginChain = chain;
		d.ExplosionSize = size;
		d.DistanceModifier = distance;
		return go.transform;
	}

	[Fact]
	public void AChainPastOneEarnsItsBonusButAMeteoroidExplosionScoresNothingDirectly() {
		Transform missile = Blast("PlayerExplosion", 0, 10f, 0f);
		Transform first = Blast("MeteoroidExplosion", 1, 8f, 1f);
		scores.DoScore(missile, first);
		Assert.Equal(8, Global.Score);
		Assert.Equal(0, Global.ChainTotal);

		scores.DoScore(first, Blast("MeteoroidExplosion", 2, 10f, 1.5f));
		Assert.Equal(1, Global.Count);
		Assert.Equal(1, Global.ChainTotal);
		Assert.Equal(1, Global.ChainTop);
		// 8 direct, 12 well timed on the first record, 30 for the chain (10 x 2 x 1.5).
		Assert.Equal(8 + 12 + 30, Global.Score);
		Assert.Equal(Global.Score, Global.Money);

		scores.DoScore(first, Blast("MeteoroidExplosion", 2, 10f, 1f));
		Assert.Equal(1, Global.ChainTop);
		scores.DoScore(first, Blast("MeteoroidExplosion", 4, 10f, 1f));
		Assert.Equal(3, Global.ChainTop);
		Run("wait 0.02");
		Assert.Contains("\"Chain Bonus! +30\"", Host.Screen());
	}

	[Fact]
	public void AnEarlierDetonationGivesWellTimedAndTheSameMissileAlsoMultiHit() {
		scores.DoScore(Blast("PlayerExplosion", 0, 10f, 0f), Blast("MeteoroidExplosion", 1, 8f, 1f));
		Transform other = Blast("PlayerExplosion", 0, 10f, 0f);
		scores.DoScore(other, Blast("MeteoroidExplosion", 1, 8f, 1f));
		Assert.Equal(1, Global.WellTimedTotal);
		Assert.Equal(0, Global.MultiHitTotal);
		Assert.Equal(8 + 8 + 12, Global.Score);

		scores.DoScore(other, Blast("MeteoroidExplosion", 1, 8f, 2f));
		// Well timed on both records (12 and 12), multi-hit on the one from the same missile (20).
		Assert.Equal(3, Global.WellTimedTotal);
		Assert.Equal(2, Global.WellTimedTop);
		Assert.Equal(1, Global.MultiHitTotal);
		Assert.Equal(1, Global.MultiHitTop);
		Assert.Equal(28 + 16 + 12 + 12 + 20, Global.Score);
		Assert.Equal(3, Global.Count);

		// A third hit of the same missile: multi-hit on the newest record alone (40), not again on
		// the one already paid.
		scores.DoScore(other, Blast("MeteoroidExplosion", 1, 8f, 1f));
		Assert.Equal(1, Global.MultiHitTop);
		Assert.Equal(88 + 8 + 12 + 12 + 24 + 40, Global.Score);
	}
}
