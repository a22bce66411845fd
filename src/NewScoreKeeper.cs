/*
 * Scores one level from slice events, combos, bonus catches and unused moves, keeping each source
 * as a separate field of NewScore that totalScore sums. The constructor derives sliceQuantum from
 * the target slash count and a base score that sets the three star thresholds, and it publishes
 * itself in the static current. Every method that changes the score invokes the update callback
 * afterwards. Only AddSliceScore pushes snapshots to the optional history that
 * RewindOneStepInHistory pops.
 */
using UnityEngine;
using System.Collections.Generic;


public class NewScoreKeeper
{ 	
    private const float mainScoreMultiplier = 1;
	
	public struct NewScore
	{
		public int sliceScore;
		public int comboExtraSliceScore;   
		public int comboBaseScore;
		public int bonusCatchScore;
		public int lastSliceScore;
		public int extraMoveScore;
		public int comboScore { get { return this.comboExtraSliceScore + this.comboBaseScore; } }
		public int totalScore { get { return this.sliceScore + this.comboBaseScore + this.comboExtraSliceScore + this.bonusCatchScore + this.lastSliceScore + this.extraMoveScore; } }
	}
	
	public delegate void OnScoreUpdate(NewScore score);
	
	/// <summary>
	/// Fraction of the shape still remaining that counts as reaching the target; AddSliceScore
	/// compares remainingPercentage against it.
	/// </summary>
	public float _targetPercentage;

	private NewScore _score = new NewScore();
	private OnScoreUpdate onScoreUpdateFunc;
	
	private float maxSliceScore = 60000;
	private float sliceQuantum = 0.2f;
	
	public int[] starScores = new int[3];
	public float debugRatio = 0f;

	public NewScoreKeeper(bool isNinjaMode, int targetSlashCount, float targetPercentage, int levelNumber, int? overrideBaseScore, float? difficultyModifier, OnScoreUpdate onScoreUpdate)
	{
		_targetPercentage=targetPercentage;

		// After clamping to 5 to 7, the count is always above 1, so v is the count plus one, minus
		// one in ninja mode: 5 slashes give a quantum of 1/6, or 1/5 in ninja mode.
		targetSlashCount = Mathf.Clamp(targetSlashCount, 5, 7);

		float v=targetSlashCount>1? (targetSlashCount+1):targetSlashCount;
		if (isNinjaMode && v>1)
			v--;
		sliceQuantum = 1f / v;

		int baseScore = 0;
        if (!overrideBaseScore.HasValue)
        {
            if(!difficultyModifier.HasValue){
                float multiplier=1f;
                if(targetSlashCount>5){
                    multiplier=1f;
                }
                else{
                    multiplier=1.25f;
                }
                // Example: 5 slashes, normal mode gives 60000 * 1/6 * 1.25 + 3000 = 15500.
                baseScore = (int)((maxSliceScore * sliceQuantum * multiplier + 3000)*mainScoreMultiplier);
            }
            else{
                // With a difficulty modifier the 1.25 factor is not used and the whole sum is
                // scaled instead.
                baseScore=(int)((maxSliceScore * sliceQuantum + 3000)*(float)difficultyModifier*mainScoreMultiplier);
            }
		}
		else
        {
			baseScore = overrideBaseScore.Value;
		}


		Debug.LogWarning("baseScore: "+baseScore+" sliceQuantum: "+sliceQuantum+" mainScoreMultiplier: "+mainScoreMultiplier);

        starScores[0] = baseScore;
		// The three-star score is 2.2 times the base and the two-star score is 0.77 of that, about
		// 1.69 times the base.
		starScores[2] = (int)(starScores[0] * 2.2f);
		starScores[1] = (int)(starScores[2] * 0.77f);
		current=this;
		
		onScoreUpdateFunc = onScoreUpdate;
	}
	
	public static NewScoreKeeper current = null;
	
	
	public NewScore score { get { return _score; } }
	
	/// <summary>
	/// After this operation, our history may well be inconsistent (since we only push changes that were made one after the
	/// other).
	/// </summary>
	/// <param name="aScore">A score.</param>
	public void ReplaceInnerScore(NewScore aScore)
	{
		_score = aScore;
		ScoreUpdated();
	}
	
	public int numStars { 
		get {
			int numStars = 0;
			int totalScore = score.totalScore;
			
	   		// The thresholds ascend, so the last one reached gives the number of stars.
	   		for (int i=0; i<3; i++) {
	   			if (starScores[i] <= totalScore)
	   				numStars = i+1;
	   		}
	   		return numStars;	
		}
	}

	void ScoreUpdated()
	{
		if (onScoreUpdateFunc != null)
			onScoreUpdateFunc(_score);
	}

	public void AddSliceScore(float remainingPercentage , float lastCutPercent , int combo)
	{			      
		// Scales the cut to the share that had to be removed: target 0.2 and a cut of 0.4 give
		// 0.5.
		float slicePercentage = lastCutPercent/(1f - _targetPercentage);
		
		slicePercentage = Mathf.Clamp01(slicePercentage);
		float sliceScore =Mathf.Pow(slicePercentage, 2f) * maxSliceScore;
		int sliceClass = (int)Mathf.Floor(slicePercentage / sliceQuantum);
		// With quantum 0.2, a slice of 0.5 scores 0.25 * 60000 = 15000, falls in class 2 and gains
		// 4000 * 0.2 * 1 = 800.
		if(sliceClass>1)
			sliceScore+=(int)(4000*sliceQuantum*(sliceClass-1));
		
		_score.sliceScore += (int)(sliceScore * mainScoreMultiplier);
		
		_score.sliceScore += (int)(slicePercentage * starScores[0]);
		
		if (lastCutPercent > 0.0025f) 
		{
			if (combo > 0)
			{
				if (sliceScore > 0)
					_score.comboExtraSliceScore += (int)(sliceScore * (0.100f * combo * mainScoreMultiplier));
				
				// A cut of 0.4 with combo 2 adds 160 * 2 * 5 = 1600.
				_score.comboBaseScore += (int)((lastCutPercent/0.0025f) * combo * 5 * mainScoreMultiplier);
			}
			
			if (remainingPercentage < _targetPercentage && remainingPercentage>=0 && _targetPercentage>=0 && _targetPercentage<=1)
			{
				float extraPercentScore = 5000f;  
				
				float halfPercentException = _targetPercentage * 0.5f;

				
				float distance=_targetPercentage - remainingPercentage;
				// Full bonus once half the target or less remains; otherwise linear: target 0.2
				// with 0.15 remaining gives 0.05 / 0.1 = 0.5.
				float nominal = remainingPercentage <= halfPercentException ? 1.0f : distance/(_targetPercentage - halfPercentException);
				
				if (nominal < 1.0f && slicePercentage > sliceQuantum) {
					nominal += slicePercentage - sliceQuantum;
				}
				
				nominal = Mathf.Clamp01(nominal);
				
				float extraPercentageScore = nominal * extraPercentScore;
				
				// Assigned rather than added, so only the latest qualifying slice counts, up to
				// 5000.
				_score.lastSliceScore = (int)(extraPercentageScore * mainScoreMultiplier);
			}
		}

		if (remainingPercentage < _targetPercentage && _score.totalScore<starScores[0])
			_score.lastSliceScore+=starScores[0]-_score.totalScore+10;

		ScoreUpdated();
		
		PushScoreToHistory();
	}

	public void AddBonusCaughtScore()
	{
		float bonusCatchScore = 500;
		
		_score.bonusCatchScore += (int)(bonusCatchScore * mainScoreMultiplier);
		
		ScoreUpdated();
	}
	
	public void AddNinjaScoreFromExtraMoves(int totalMoves, int movesLeft)
	{
		// Assigned rather than added; 5 of 20 moves left gives 2500.
		float extraScore = 10000 * movesLeft / (float)totalMoves;
		
		_score.extraMoveScore = (int)(extraScore * mainScoreMultiplier);
		
		ScoreUpdated();
	}

	public void Reset()
	{
		_score = new NewScore();
		if (scoreHistory != null)
			scoreHistory.RemoveRange(1, scoreHistory.Count - 1);
		
		ScoreUpdated();
	}


	List<NewScore> scoreHistory;
	
	/// <summary>
	/// Turn on history tracking
	/// </summary>
	public void EnableHistory()
	{
		if (scoreHistory == null) {
			scoreHistory = new List<NewScore>(10);
			scoreHistory.Add(new NewScore());
		}
	}
	
	/// <summary>
	/// Rewind to previous state in score history, if such a state is present.
	/// </summary>
	/// <returns>Returns false if no history state is present, true otherwise</returns>
	public bool RewindOneStepInHistory()
	{
		if (scoreHistory != null) {
			int count = scoreHistory.Count;
			if (count > 1) {
				// Restores the entry before the latest; changes made by methods that do not push a
				// snapshot, such as bonus catches, are lost.
				NewScore prevScore = scoreHistory[count - 2];
				scoreHistory.RemoveAt(count - 1);
				ReplaceInnerScore(prevScore);
				return true;
			} else {
				// We only have the base state, so return false.
				return false;
			}
		} else {
			// History tracking is not enabled
			return false;
		}
	}
	
	private void PushScoreToHistory()
	{
		if (scoreHistory != null) {
			scoreHistory.Add(_score);
		}
	}
	
	public override string ToString()
	{
		// The lastSliceScore value is printed under the label extraPercentScore.
		return string.Format("sliceScore: {0}, comboExtraSliceScore: {1}, comboBaseScore: {2}, bonusCatchScore: {3}, extraPercentScore: {4}, extraMoveScore: {5}. totalScore: {6}",
		                     _score.sliceScore,
		                     _score.comboExtraSliceScore,
		                     _score.comboBaseScore,
		                     _score.bonusCatchScore,
		                     _score.lastSliceScore,
		                     _score.extraMoveScore,
		                     _score.totalScore);
	}
	
}
