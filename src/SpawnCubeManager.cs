using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A line of cubes, each on the left or right: the front one is nearest, and each place is Spacing further out.
/// </summary>
public class SpawnCubeManager : MonoBehaviour
{
    [SerializeField] private EnemyCube enemyPrefab;
    [SerializeField] private int Number = 5;
    [SerializeField] private float StartDistance = 2;
    [SerializeField] private float Spacing = 1.5f;

    private List<EnemyCube> enemies = new List<EnemyCube>();

    public void Init()
    {
        for (int i = 0; i < Number; i++)
        {
            AddEnemy();
        }
    }

    public EnemyCube GetLastEnemy()
    {
        return enemies[0];
    }

    /// <summary>
    /// A new cube joins at the back of the line, on a random side.
    /// </summary>
    public void AddEnemy()
    {
        EnemyCube enemy = Instantiate(enemyPrefab);
        int side = Random.value > 0.5f ? 1 : -1;
        enemy.SetSide(side);
        enemy.transform.position = new Vector3(side * (StartDistance + enemies.Count * Spacing), 0, 0);
        enemies.Add(enemy);
    }

    /// <summary>
    /// The front cube leaves the line and the others move up a place.
    /// </summary>
    public void MoveEnemies()
    {
        enemies.RemoveAt(0);
        foreach (EnemyCube enemy in enemies)
        {
            enemy.Move(Spacing);
        }
    }
}
