using System;
using System.Collections.Generic;
using UnityEngine;

public class ScoreController : MonoBehaviour
{
	/// <summary>
	/// One record per meteoroid detonation, kept so later detonations can award well-timed and
	/// multi-hit bonuses against it.
	/// </summary>
	public class ScoreObject{
		public Transform playerMissileDet;
		public Transform meteoroidDet;
		public Vector3 location;
		public bool playerOrigin;
		public int originChain;
		public float explosionSize;
		public float distanceModifier;
		public Vector3 position;
		public bool processed;
	}
	
	public const float BLURB_TIMER_MAX = 0.18f;
	
	public Transform scoreBlurb;
	
	public List<ScoreObject> _scoreObjects;
	public List<GameObject> _blurbObjects;
	public float _blurbTimer;
	
	public float WELL_TIMED_MODIFIER = 1.5f;
	public float MULTI_HIT_MODIFIER = 2.5f;
	
	// Use this for initialization
	void Start()
	{
		_scoreObjects = new List<ScoreObject>();
		_blurbObjects = new List<GameObject>();
		_blurbTimer = 0;
	}
	
	/// <summary>
	/// ScoreShout adds blurbs in pairs: after 0.18 s the visible copy is destroyed, and since the
	/// timer is not reset the hidden ScoreBlurb copy is activated the next frame.
	/// </summary>
	void Update(){
		if(_blurbObjects.Count > 0)
		{
			_blurbTimer += Time.deltaTime;
			if(_blurbTimer > BLURB_TIMER_MAX)
			{
				GameObject obj = _blurbObjects[0];
				_blurbObjects.Remove(obj);
				if(obj.active)
				{
					// Destroy the blur now as we only need the ball of blur to drop off.
					Destroy(obj);
				}
				else
				{
					obj.active = true;
					_blurbTimer = 0;
				}
			}
		}
	}

	// Called whenever a meteoroid explodes so looks at our List to see if a player explosion set it off and then points are given out
	// based on the distance modifier of the meteoroid and well timed or multi hit explosions as well.
	public void DoScore(Transform playerMissileDet, Transform meteoroidDet)
	{
		List<ScoreObject> removeList = new List<ScoreObject>();
		int curScore = 0;
		int curWellTimedCount = 0;
		int curMultiHitCount = 0;
		// Check for well timed or multi hits
		for(int i = 0; i < _scoreObjects.Count; i++)
		{
			// If both objects are missing then delete the entry as its useless now.
			if(_scoreObjects[i].meteoroidDet == null && _scoreObjects[i].playerMissileDet == null)
			{
				// Removal waits until after the loop so the indices stay valid.
				removeList.Add(_scoreObjects[i]);
				continue;
			}
			// Only check origins that are a part of a meteoroid chain as that's where it all gets awarded from.
			if(_scoreObjects[i].originChain > 0)
			{
				// Well timed
				curScore = (int)System.Math.Floor(_scoreObjects[i].explosionSize * WELL_TIMED_MODIFIER * _scoreObjects[i].distanceModifier);
				ScoreShout(_scoreObjects[i].position, "Well Timed! +" + curScore);
				curWellTimedCount++;
				// A screenshot is taken only from the second well-timed award within one call.
				if(curWellTimedCount > 1)
				{
					GlobalAccessor.Instance.CaptureScreenshot("WellTimed-" + string.Format("{0:MMddyyHHmmss}",System.DateTime.Now) + ".png");
				}
				if(!_scoreObjects[i].processed)
					GlobalAccessor.Instance.WellTimedTotal++;
				GlobalAccessor.Instance.Score += curScore;
				GlobalAccessor.Instance.Money += curScore;
				// Multiple Hit - missile will flag this as already processed so it won't go through the process of getting a multi hit score again.
				if(!_scoreObjects[i].processed && _scoreObjects[i].playerMissileDet && _scoreObjects[i].playerMissileDet == playerMissileDet)
				{
					curScore = (int)System.Math.Floor(_scoreObjects[i].explosionSize * MULTI_HIT_MODIFIER * _scoreObjects[i].distanceModifier);
					ScoreShout(_scoreObjects[i].position, "MultiHit! +" + curScore);	
					curMultiHitCount++;
					if(curMultiHitCount > 1)
					{
						GlobalAccessor.Instance.CaptureScreenshot("MultiHit-" + string.Format("{0:MMddyyHHmmss}",System.DateTime.Now) + ".png");
					}
					if(!_scoreObjects[i].processed)
						GlobalAccessor.Instance.MultiHitTotal++;
					GlobalAccessor.Instance.Score += curScore;
					GlobalAccessor.Instance.Money += curScore;
					_scoreObjects[i].processed = true;
				}	
			}
		}
		if(curWellTimedCount > GlobalAccessor.Instance.WellTimedTop)
		{
			GlobalAccessor.Instance.WellTimedTop = curWellTimedCount;
		}
		if(curMultiHitCount > GlobalAccessor.Instance.MultiHitTop)
		{
			GlobalAccessor.Instance.MultiHitTop = curMultiHitCount;
		}
		// Cleanup
		for(int i = 0; i < removeList.Count; i++)
		{
			if(removeList[i].playerMissileDet == null)
				_scoreObjects.Remove(removeList[i]);			
		}
		// Chain Reaction scoring - the 2nd and higher meteoroid chain reactions.
		if(meteoroidDet.GetComponent<Detonate>().PlayerOrigin && meteoroidDet.GetComponent<Detonate>().OriginChain > 1)
		{
			// Size 10, chain 3 and distance modifier 1 give 30.
			curScore = (int)System.Math.Floor((meteoroidDet.GetComponent<Detonate>().ExplosionSize * meteoroidDet.GetComponent<Detonate>().OriginChain * meteoroidDet.GetComponent<Detonate>().DistanceModifier));
			ScoreShout(meteoroidDet.position, "Chain Bonus! +" + curScore);
			GlobalAccessor.Instance.ChainTotal++;
			GlobalAccessor.Instance.CaptureScreenshot("Chain-" + string.Format("{0:MMddyyHHmmss}",System.DateTime.Now) + ".png");
			GlobalAccessor.Instance.Score += curScore;
			GlobalAccessor.Instance.Money += curScore;
			if(meteoroidDet.GetComponent<Detonate>().OriginChain > GlobalAccessor.Instance.ChainTop)
			{
				GlobalAccessor.Instance.ChainTop = meteoroidDet.GetComponent<Detonate>().OriginChain-1;
			}
		}
		// Add the Detonator's records
		ScoreObject newScoreObject = new ScoreObject();
		newScoreObject.meteoroidDet = meteoroidDet;
		newScoreObject.playerOrigin = meteoroidDet.GetComponent<Detonate>().PlayerOrigin;
		newScoreObject.originChain = meteoroidDet.GetComponent<Detonate>().OriginChain;
		newScoreObject.explosionSize = meteoroidDet.GetComponent<Detonate>().ExplosionSize;
		newScoreObject.distanceModifier = meteoroidDet.GetComponent<Detonate>().DistanceModifier;
		newScoreObject.position = meteoroidDet.position;
		newScoreObject.playerMissileDet = null;
		// Direct score for whoever hits the Meteoroid depending on the distance modifier.
		if(playerMissileDet.CompareTag("PlayerExplosion"))
		{
			curScore = (int)System.Math.Floor((meteoroidDet.GetComponent<Detonate>().ExplosionSize * meteoroidDet.GetComponent<Detonate>().DistanceModifier));
			ScoreShout(playerMissileDet.position, "+" + curScore);
			newScoreObject.playerMissileDet = playerMissileDet;
			newScoreObject.location = playerMissileDet.position;
			GlobalAccessor.Instance.Score += curScore;
			GlobalAccessor.Instance.Money += curScore;
			GlobalAccessor.Instance.Count++;
		}
		// Added after the scan so this detonation is never matched against its own record.
		_scoreObjects.Add(newScoreObject);
	}
	
	// Called to create 2 GUIText objects which act like a ball of blur that moves up the screen from the position defined in worldspace coordinates, or that
	// of the position originating from the Meteoroid detonation.
	private void ScoreShout(Vector3 position, string text)
	{
		GameObject scoreShout1 = new GameObject("ScoreShout");
		GameObject scoreShout2 = new GameObject("ScoreShout");
		Vector3 screenPos = Camera.main.WorldToScreenPoint(position);
		// GUIText positions are viewport fractions, so x 400 on an 800 pixel screen becomes 0.5.
		scoreShout1.transform.position = new Vector3(screenPos.x/Screen.width, screenPos.y/Screen.height, 0.0f);
		scoreShout2.transform.position = new Vector3(screenPos.x/Screen.width, screenPos.y/Screen.height, 0.0f);
		scoreShout1.AddComponent<GUIText>();
		scoreShout2.AddComponent<GUIText>();
		scoreShout2.AddComponent<ScoreBlurb>();
		scoreShout1.guiText.text = text;
		scoreShout2.guiText.text = text;
		scoreShout1.active = true;
		// The second copy stays hidden until Update activates it.
		scoreShout2.active = false;
		_blurbObjects.Add(scoreShout1);
		_blurbObjects.Add(scoreShout2);
	}
}
