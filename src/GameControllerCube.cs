/*
 * Maps each click to a screen side; a match with GetLastEnemy's side spawns, shifts and destroys
 * that enemy, else logs game over.
 */
using UnityEngine;

public class GameControllerCube : MonoBehaviour
{
    private SpawnCubeManager spawner;
    private void Awake()
    {
        spawner = FindObjectOfType<SpawnCubeManager>();
    }

    public void Start()
    {
        spawner.Init();
    }

    public void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            int side = 0;
            // Integer half width splits the screen: on a 1080-pixel screen, x below 540 means side
            // -1.
            if (Input.mousePosition.x < Screen.width / 2)
            {
                side = -1;
            }
            else
            {
                side = 1;
            }
            EnemyCube enemy = spawner.GetLastEnemy();

            if (enemy.side == side)
            {
                spawner.AddEnemy();
                spawner.MoveEnemies();
                Destroy(enemy.gameObject);
            }
            else
            {
                Debug.LogError("GameOver");
            }
        }
    }
}
