/*
 * Spawns enemies on both sides of the player and tracks them in a left list and a right list,
 * chosen by each enemy's Side. A level loads its WaveConfig with LoadWave, then CreateWave draws a
 * shuffled pool of type chars, spawns each enemy further out than the last and sets the wave's
 * countdown. OnEnemyDead, driven by the EnemyDead event, lowers that countdown and either starts
 * the next wave or calls GameManager.Win; it skips the countdown in the tutorial and when
 * Logic.IsEndLess is set. The side lists also serve target lookup, attacks, reflection and the
 * continue reset.
 */
using DevOne.Patterns;
using System.Collections.Generic;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public bool IsEnLess;
    public static EnemyManager Instance;
    /// <summary>
    /// Base spawn distance from the player's x; each later enemy in a wave spawns 12 units further
    /// out than the one before.
    /// </summary>
    public const float CreatRange = 50;
    [SerializeField]
    private GameObject enemyD1Prefab;
    [SerializeField]
    private GameObject enemyD2Prefab;
    [SerializeField]
    private GameObject enemyD3Prefab;
    [SerializeField]
    private WaveConfig waveConfig;

    /// <summary>
    /// Side -1 goes to leftEnemies and any other value to rightEnemies; the spawners here only ever
    /// use -1 or 1, which keeps this in step with RemoveEnemy's Side == 1 test.
    /// </summary>
    private List<EnemyBase> leftEnemies = new List<EnemyBase>();
    private List<EnemyBase> rightEnemies = new List<EnemyBase>();

    /// <summary>
    /// Waves created so far; CreateWave raises it before spawning, so during the first wave it is
    /// already 1.
    /// </summary>
    private int waveIndex;
    /// <summary>
    /// Enemies left in the current wave; set by the wave builders and lowered once per EnemyDead
    /// event.
    /// </summary>
    private int enemyInWaveNumber;
    /// <summary>
    /// Pool of type chars that the spawn loops draw from without replacement, which shuffles the
    /// spawn order.
    /// </summary>
    private List<char> enemyChars = new List<char>();
    public int EnemyNumber;

    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        this.RegisterListener(EventID.EnemyDead, OnEnemyDead);
    }

    private void OnDisable()
    {
        this.RemoveListener(EventID.EnemyDead, OnEnemyDead);
    }

    public void LoadWave(int level)
    {
        string str;

        // Pads one-digit levels, so level 7 loads Waves/Wave07 and level 12 loads Waves/Wave12;
        // Resources.Load returns null when no asset has that path.
        if (level < 10)
        {
            str = "0" + level;
        }
        else
        {
            str = level.ToString();
        }

        waveConfig = Resources.Load<WaveConfig>("Waves/Wave" + str);
    }

    private void OnEnemyDead(object obj)
    {
        // In the tutorial only an Enemy03 death matters: it opens the next tutorial dialog, and no
        // wave counting happens.
        if (InGameTutorialController.Instance)
        {
            if (obj.GetType() == typeof(Enemy03))
            {
                InGameTutorialController.Instance.ShowTutorialDialog();
            }
        }
        else
        {
            if (Logic.IsEndLess)
                return;

            --enemyInWaveNumber;

            // With waveConfig.Max of 3, clearing waves 1 and 2 (waveIndex 1 and 2) spawns another
            // wave, and clearing wave 3 (waveIndex 3) calls Win.
            if (enemyInWaveNumber <= 0)
            {
                if (waveIndex < waveConfig.Max)
                {
                    CreateWave();
                }
                else
                {
                    GameManager.Instance.Win();
                }
            }
        }
    }

    public void CreateWave()
    {
        Debug.Log("Wave Config : " + waveConfig.name);

        // The int Random.Range excludes its max, so the jitter is -2 to 1; level 20 on its first
        // wave (waveIndex 0) gives 16 + 3 + 0 + jitter, so 17 to 20.
        float moveSpeed = 16f + LevelManager.ChoiceLevel * 0.15f + waveIndex * 0.5f + UnityEngine.Random.Range(-2, 2);
        enemyChars.Clear();

        // Each count runs from the config's min up to max minus one; equal min and max yield min.
        int n1 = UnityEngine.Random.Range(waveConfig.enemy01Min, waveConfig.enemy01Max);
        int n2 = UnityEngine.Random.Range(waveConfig.enemy02Min, waveConfig.enemy02Max);
        int n3 = UnityEngine.Random.Range(waveConfig.enemy03Min, waveConfig.enemy03Max);

        // The total is fixed before spawning, so the countdown covers all n1 + n2 + n3 enemies.
        enemyInWaveNumber = n1 + n2 + n3;

        for (int i = 0; i < n1; i++)
        {
            enemyChars.Add('0');
        }

        for (int i = 0; i < n2; i++)
        {
            enemyChars.Add('1');
        }

        for (int i = 0; i < n3; i++)
        {
            enemyChars.Add('2');
        }

        // Raised before spawning, so OnEnemyDead already counts this wave when it compares against
        // waveConfig.Max.
        waveIndex++;


        for (int i = 0; i < enemyInWaveNumber; i++)
        {
            // Taking a random remaining char and removing it spawns each type exactly as often as
            // counted, in random order.
            int index = UnityEngine.Random.Range(0, enemyChars.Count);
            char type = enemyChars[index];

            enemyChars.RemoveAt(index);

            // Random.value above 0.5 puts the enemy on the left (-1), otherwise on the right.
            int side = UnityEngine.Random.value > 0.5f ? -1 : 1;
            // Distance follows spawn order, not type: i = 0, 1, 2 gives 50, 62 and 74 units from
            // the player.
            float distance = 12 * i + CreatRange;
            EnemyBase enemy = CreateEnemy(type, side, distance);
            // All enemies of one wave share this single moveSpeed.
            enemy.Setup(Player.Instance, this, moveSpeed);
        }
    }

    public void CreateWaveTutorial()
    {
        Debug.Log("$$$$$$$$$$Create Wave Tutorial");

        // Fixed layout at speed 16: two type '0' enemies at 50 right and 60 left, a type '1' at
        // 110 right and a type '2' at 170 right (50 + 8 * 5 * 3).
        float moveSpeed = 16f;
        enemyChars.Clear();

        enemyChars.Add('0');
        enemyChars.Add('0');
        enemyChars.Add('1');
        enemyChars.Add('2');

        waveIndex++;

        EnemyBase enemy0 = CreateEnemy('0', 1, CreatRange);
        EnemyBase enemy1 = CreateEnemy('0', -1, CreatRange + 10f);
        enemy0.Setup(Player.Instance, this, moveSpeed);
        enemy1.Setup(Player.Instance, this, moveSpeed);

        EnemyBase enemy2 = CreateEnemy('1', 1, CreatRange + 60f);
        EnemyBase enemy3 = CreateEnemy('2', 1, CreatRange + 8f * 5 * 3);
        enemy2.Setup(Player.Instance, this, moveSpeed);
        enemy3.Setup(Player.Instance, this, moveSpeed);
    }




    public void CreatEndlessWave(int Wave)
    {
        // For Wave 20, speed is 15 + 1.4 plus 0 or 1; integer division floors the wave terms, so
        // n1 and n2 are 2 or 3 each and n3 is 6 to 8. waveIndex is left unchanged here.
        float moveSpeed = 15f + Wave * 0.07f + UnityEngine.Random.Range(0, 2);
        enemyChars.Clear();

        int n1 = Wave / 10 + UnityEngine.Random.Range(0, 2);
        int n2 = Wave / 10 + UnityEngine.Random.Range(0, 2);
        int n3 = Wave / 8 + UnityEngine.Random.Range(4, 7);
        // n3 is the count of type '0', n1 of '1', and n2 of '2'.
        enemyInWaveNumber = n3 + n1 + n2;

        for (int i = 0; i < n3; i++)
        {
            enemyChars.Add('0');
        }

        for (int i = 0; i < n1; i++)
        {
            enemyChars.Add('1');
        }

        for (int i = 0; i < n2; i++)
        {
            enemyChars.Add('2');
        }



        for (int i = 0; i < enemyInWaveNumber; i++)
        {
            int index = UnityEngine.Random.Range(0, enemyChars.Count);
            char type = enemyChars[index];

            enemyChars.RemoveAt(index);

            int side = UnityEngine.Random.value > 0.5f ? -1 : 1;
            float distance = 12 * i + CreatRange;
            EnemyBase enemy = CreateEnemy(type, side, distance);
            enemy.Setup(Player.Instance, this, moveSpeed);
        }
    }

    /// <summary>
    /// type : 0, 1, 2 (enemy types), side : 1 right, -1 left
    /// </summary>
    private EnemyBase CreateEnemy(char   Type, int side, float startDistance)
    {
        GameObject enemyPrefab = null;

        if (Type == '0')
        {
            enemyPrefab = enemyD1Prefab;
        }
        else if (Type == '1')
        {
            enemyPrefab = enemyD2Prefab;
        }
        else if (Type == '2')
        {
            enemyPrefab = enemyD3Prefab;
        }

        GameObject enemyObj = GameObject.Instantiate(enemyPrefab);
        EnemyBase enemy = enemyObj.GetComponent<EnemyBase>();

        // Enemies spawn at the player's height, offset along x by side times distance: with the
        // player at x 4, side -1 and distance 62, the enemy lands at x -58.
        enemyObj.transform.position = new Vector3(side * startDistance + Player.Instance.transform.position.x, Player.Instance.transform.position.y, 0);
        enemy.Side = side;

        if (side == -1)
        {
            leftEnemies.Add(enemy);
        }
        else
        {
            rightEnemies.Add(enemy);
        }

        return enemy;
    }

    public void StopAllEnemies()
    {
        foreach (var item in leftEnemies)
        {
            // Only the Spine animation time scale changes; ResumeAllEnemies sets it back to 1.
            item.GetComponent<Spine.Unity.SkeletonAnimation>().state.TimeScale = 0;
        }
        foreach (var item in rightEnemies)
        {
            item.GetComponent<Spine.Unity.SkeletonAnimation>().state.TimeScale = 0;
        }
    }

    private void ResumeAllEnemies()
    {
        foreach (EnemyBase item in leftEnemies)
        {
            item.GetComponent<Spine.Unity.SkeletonAnimation>().state.TimeScale = 1;
        }

        foreach (EnemyBase item in rightEnemies)
        {
            item.GetComponent<Spine.Unity.SkeletonAnimation>().state.TimeScale = 1;
        }
    }

    /// <summary>
    /// Side 1 searches the right list; any other value searches the left.
    /// </summary>
    public EnemyBase GetFrontEnemy(int side)
    {
        if (side == 1)
        {
            return GetNearestEnemy(rightEnemies);
        }
        else
        {
            return GetNearestEnemy(leftEnemies);
        }
    }

    /// <summary>
    /// Linear scan by horizontal distance; returns null on an empty list and keeps the earlier
    /// enemy on ties.
    /// </summary>
    private EnemyBase GetNearestEnemy(List<EnemyBase> enemies)
    {
        if (enemies.Count == 0)
        {
            return null;
        }

        EnemyBase found = enemies[0];
        float distance = DistanceToPlayer(found);

        for (int i = 1; i < enemies.Count; i++)
        {
            float d = DistanceToPlayer(enemies[i]);

            if (d < distance)
            {
                found = enemies[i];
                distance = d;
            }
        }

        return found;
    }

    public void RemoveEnemy(EnemyBase enemy)
    {
        if (enemy.Side == 1)
        {
            rightEnemies.Remove(enemy);
        }
        else
        {
            leftEnemies.Remove(enemy);
        }
    }

    /// <summary>
    /// Unlike EnemyAttack, the attacker gets no Attack call; every enemy, the attacker included, is
    /// unmarked, and Player.Dead receives the attacker's Side.
    /// </summary>
    public void Enemy03Attack2(EnemyBase enemy)
    {
        // DoWhenPlayerDead and UnMark must not add to or remove from these lists while the foreach
        // runs, or the enumerator throws.
        foreach (EnemyBase other in leftEnemies)
        {
            if (other != enemy)
            {
                other.DoWhenPlayerDead();
            }

            other.UnMark();
        }
        foreach (EnemyBase other in rightEnemies)
        {
            if (other != enemy)
            {
                other.DoWhenPlayerDead();
            }

            other.UnMark();
        }

        Player.Instance.Dead(enemy.Side);
    }

    public void EnemyAttack(EnemyBase enemy)
    {


        // The attacker gets Attack, all others get DoWhenPlayerDead, and each is unmarked; none of
        // these calls may change the lists during the loop.
        foreach (EnemyBase other in leftEnemies)
        {
            if (other == enemy)
            {
                other.Attack();
            }
            else
            {
                other.DoWhenPlayerDead();
            }

            other.UnMark();
        }
        foreach (EnemyBase other in rightEnemies)
        {
            if (other == enemy)
            {
                other.Attack();
            }
            else
            {
                other.DoWhenPlayerDead();
            }

            other.UnMark();
        }

        Player.Instance.Dead(enemy.Side);
    }

    public void ReflectEnemy(EnemyBase enemy)
    {
        List<EnemyBase> lsA;
        List<EnemyBase> lsB;

        // The lists must be picked from the old Side, before it is flipped below.
        if (enemy.Side == 1)
        {
            lsA = rightEnemies;
            lsB = leftEnemies;
        }
        else
        {
            lsA = leftEnemies;
            lsB = rightEnemies;
        }

        lsA.Remove(enemy);
        lsB.Add(enemy);

        enemy.Side = -enemy.Side;
        // A right-side enemy (Side 1) becomes Side -1 and is placed 3 units left of the player,
        // taking its y and z from the player's position.
        enemy.transform.position = Player.Instance.transform.position + new Vector3(enemy.Side * 3, 0, 0);
    }

    public static float DistanceToPlayer(EnemyBase enemy)
    {
        // Horizontal distance only; y is ignored.
        return Mathf.Abs(enemy.transform.position.x - Player.Instance.Position.x);
    }

    public bool IsEnemyCleared()
    {
        return leftEnemies.Count == 0 && rightEnemies.Count == 0;
    }

    private void RemoveAllForContinue()
    {
        // Index 0 is always taken because RemoveEnemy shrinks the list on each pass; a foreach
        // here would throw.
        while (leftEnemies.Count > 0)
        {
            var enemy = leftEnemies[0];
            RemoveEnemy(enemy);
            Destroy(enemy.gameObject);
        }

        while (rightEnemies.Count > 0)
        {
            var enemy = rightEnemies[0];
            RemoveEnemy(enemy);
            Destroy(enemy.gameObject);
        }
    }

    public void ReSpawnForContinue()
    {
        // The reset must come before the scheduled CreateWave, which reads the rewound waveIndex.
        StopAndResetEnemies();

        UtilTask.Schedule(this, () => CreateWave(), 1.5f);
    }

    public void StopAndResetEnemies()
    {
        RemoveAllForContinue();

        // The step back makes CreateWave rebuild the current wave, the first one included.
        if (waveIndex > 0)
        {
            waveIndex--;
        }

        // Zeroed so no count from the dropped wave remains before CreateWave sets a new total.
        enemyInWaveNumber = 0;
    }
}
