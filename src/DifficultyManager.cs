/*
 * Picks spawning difficulty by day. The manager returns the first settings entry whose
 * MaxDaysInfluence exceeds TimeManager's current day, or the last entry otherwise. Each entry
 * holds enemy presets, and a preset turns the day's progress through the entry's day range into a
 * spawn interval using an animation curve plus random jitter.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DifficultyManager : MonoBehaviour
{
      public static DifficultyManager Instance;

      [SerializeField] private List<DifficultySettings> StageDifficultySettings = new();

      void Awake()
      {
            Instance = this;
      }

      public DifficultySettings GetStageSettings()
      {
            int day = TimeManager.Instance.dayNumber;
            // First match wins, so entries must be ordered by rising MaxDaysInfluence; with an
            // empty list the fallback index is -1 and throws.
            foreach (DifficultySettings StageDifficultySetting in StageDifficultySettings)
            {
                  if (day < StageDifficultySetting.MaxDaysInfluence)
                  {
                        return StageDifficultySetting;
                  }
            }

            return StageDifficultySettings[StageDifficultySettings.Count - 1];
      }
}

[System.Serializable]
public class DifficultySettings
{
      public List<EnemyCardInfoPresets> EnemyCardInfoPresets = new List<EnemyCardInfoPresets>();

      public int MinDaysInfluence;
      public int MaxDaysInfluence = 10;

      public EnemyCardInfoPresets GetRandomEnemyCardInfoPreset()
      {
            // A null result makes the WaveManager spawn loop end without spawning anything.
            if (EnemyCardInfoPresets.Count == 0)
            {
                  return null;
            }

            return EnemyCardInfoPresets[Random.Range(0, EnemyCardInfoPresets.Count)];
      }
}

[System.Serializable]
public class EnemyCardInfoPresets
{
      public List<MovementCardInfo> EnemyCardInfos = new List<MovementCardInfo>();

      public AnimationCurve TimePerSpawn_DifCurve = new AnimationCurve();
      public Vector2 TimePerSpawn_VariationRange = new Vector2(0, 0.1f);
      public float BaseTimePerSpawn = 1;

      public float GetScaledRandomTimePerSpawn(int MinDaysInfluence, int MaxDaysInfluence)
      {
            var localMaxStage = MaxDaysInfluence - MinDaysInfluence;
            // Progress is clamped to the entry's range, so days before Min count as 0 and days
            // after Max count as the full range.
            var clampedCurrentStage = System.Math.Clamp(TimeManager.Instance.dayNumber - MinDaysInfluence, 0, localMaxStage);
            // Example: Min 0, Max 10, day 5 gives curve input 0.5; a curve value of 2 with base 1
            // gives 0.5 s plus 0 to 0.1 s of jitter. If Min equals Max, the curve input is 0/0.
            return BaseTimePerSpawn / TimePerSpawn_DifCurve.Evaluate(clampedCurrentStage / (float)localMaxStage) + Random.Range(TimePerSpawn_VariationRange.x, TimePerSpawn_VariationRange.y);
      }
}
