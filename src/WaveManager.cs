/*
 * Spawns enemy cards at random points on the edge of a Width by Height rectangle centered on the
 * origin. StartSpawning starts a coroutine that fixes one difficulty setting and one preset at its
 * start. It then loops until stopped: pick a random side and a point along it, spawn a random card
 * from the preset through CardSpawner, record it, and wait the preset's scaled interval.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaveManager : MonoBehaviour
{
    /// <summary>
    /// Values 0 to 3 match the int that GetRandomSide casts straight from Random.Range(0, 4).
    /// </summary>
    private enum _BoxSide : byte
    {
        Top = 0,
        Down,
        Right,
        Left
    }
    
    [SerializeField] private List<EnemyCard> enemies = new();
    
    /// <summary>
    /// Only added to, so destroyed enemies remain as destroyed references that DespawnAllEnemies
    /// skips by its null check.
    /// </summary>
    private List<EnemyCard> SpawnedEnemies = new();
    
    [SerializeField] private float _totalBaseTillNextWaveEvent = 5.0f;

    [SerializeField] private float _Seconds = 1f;
    
    [SerializeField] private float Width;
    [SerializeField] private float Height;

    void Awake()
    {
    }

    void OnDrawGizmos()
    {
        // Draws the spawn rectangle at the origin, matching the coordinates GetPointOnSide
        // returns.
        Gizmos.DrawWireCube(Vector3.zero, new Vector3(Width, Height, 0));
    }

    public void StartSpawning()
    {
        StartCoroutine(Basic_RandomLoc_RandomEnemy_Time_SpawnRate());
    }

    public void StopSpawning()
    {
        // Halts every coroutine on this component, not just the spawn loop; enemies already
        // spawned stay.
        StopAllCoroutines();
    }

    void DespawnAllEnemies()
    {
        foreach (var spawnedEnemy in SpawnedEnemies)
        {
            if (spawnedEnemy)
            {
                Destroy(spawnedEnemy.gameObject);
            }
        }
    }

    IEnumerator Basic_RandomLoc_RandomEnemy_Time_SpawnRate()
    {
        // Settings and preset are read once, so a day change mid-loop keeps the same cards and day
        // range; only the interval calculation reads the current day each time.
        var difficultySettings    = DifficultyManager.Instance.GetStageSettings();
        var enemyCardInfoPreset   = difficultySettings.GetRandomEnemyCardInfoPreset();

        if (enemyCardInfoPreset == null)
        {
            // With no preset, the coroutine ends at once and nothing spawns.
            yield break;
        }
        while (true)
        {
                Vector2 loc = GetRandomPointOffseted(out var side);
                var  enemyInfo = enemyCardInfoPreset.EnemyCardInfos[Random.Range(0, enemyCardInfoPreset.EnemyCardInfos.Count)];
                var spawnedEnemy = CardSpawner.Instance.SpawnEnemyCard(enemyInfo, loc);
                SpawnedEnemies.Add(spawnedEnemy);
                // The wait is recomputed every spawn, so intervals follow the day and vary by the
                // random jitter.
                yield return new WaitForSeconds(enemyCardInfoPreset.GetScaledRandomTimePerSpawn(difficultySettings.MinDaysInfluence, difficultySettings.MaxDaysInfluence));
        }
    }

    private bool IsHorizontal(_BoxSide side)
    {
        return side == _BoxSide.Down || side == _BoxSide.Top;
    }

    _BoxSide GetRandomSide()
    {
        return (_BoxSide)Random.Range(0, 4);
    }

    private Vector2 GetRandomPointOffseted(out _BoxSide side)
    {
        side           = GetRandomSide();
        return GetRandomPointOnSide(side, 0, 1);
    }

    private Vector2 GetRandomPointOffseted()
    {
        return GetRandomPointOnSide(GetRandomSide(), 0, 1);
    }

    private Vector2 GetPointOnSide(_BoxSide boxSide, float alpha)
    {
        var    hw    = Width  * 0.5f;
        var    hh    = Height * 0.5f;
        var    point = new Vector2();

        switch (boxSide)
        {
            case _BoxSide.Top:
                point.y = hh;
                // Alpha 0 to 1 spans the whole side: Width 20 and alpha 0.25 give x = 5 - 10 = -5
                // on the top edge.
                point.x = alpha * Width - hw;
                break;
            case _BoxSide.Down:
                point.y = -hh;
                point.x = alpha * Width - hw;
                break;
            case _BoxSide.Right:
                point.x = hw;
                point.y = alpha * Height - hh;
                break;
            case _BoxSide.Left:
                point.x = -hw;
                point.y = alpha * Height - hh;
                break;
        }

        return point;
    }

    private Vector2 GetRandomPointOnSide(_BoxSide boxSide, float min, float max)
    {
        // The float overload of Random.Range includes both ends, so exact corners are possible.
        float alpha = Random.Range(min, max);
        return GetPointOnSide(boxSide, alpha);
    }
}
