/*
 * Spawns a level's enemies in waves from pooled instances. PreLoad reads the selected level,
 * creates WaveSize instances per enemy type and adds up how many enemies remain to spawn. Start
 * then runs SpawnWave after a delay; it activates pooled enemies one at a time, choosing each type
 * at random weighted by how many of it remain, and chains another wave while any remain. PreLoad
 * must run before the first wave begins, because the coroutine reads level.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class EnemyPool : Singleton<EnemyPool> {
    private Level level;
    public float startSpawnTimer;

    public SortedList<EnemyType, Queue<GameObject>> enemiesQueue;
    public int activeEnemies;

    public Enemies[] enemiesOfType;
    public int enemiesLeft;

    private float timer;

    public void PreLoad() {
        level = GameManager.Instance.SelectedLevel;
        enemiesOfType = level.EnemiesOfType;
        activeEnemies = 0;
        enemiesQueue = new SortedList<EnemyType, Queue<GameObject>>();
        InstantiateEnemies();
    }

    void Start() {
        StartCoroutine(SpawnWave(startSpawnTimer));
        LevelManager.Instance.isSuccessCoruoutineActive = false;
    }

    IEnumerator SpawnWave(float startInSeconds) {
        yield return new WaitForSeconds(startInSeconds);
        for (int i = 0; i < level.WaveSize; i++) {
			
            // The spawn waits here while active enemies fill a whole wave, and resumes only once
            // activeEnemies drops below WaveSize.
            while (activeEnemies >= level.WaveSize) {
                yield return new WaitForSeconds(level.SecondsBetweenSpawns);
            }
            timer = Time.time;

            int enemyTypeIndex = 0;
            // Weighted pick: with 3 and 5 left, enemiesLeft is 8; a draw of 4 passes cumulative 3,
            // then stops at 8, choosing the second type.
            int randomNumber = UnityEngine.Random.Range(0, enemiesLeft);
            int cumulative = 0;
            for (int j = 0; j < enemiesOfType.Length; j++) {
                cumulative += enemiesOfType[j].Number;
                if (cumulative > randomNumber) {
                    enemyTypeIndex = j;
                    break;
                }
            }
			
			
            // Once none remain, the coroutine stops itself instead of waiting out the rest of the
            // wave.
            if (enemiesLeft > 0) {
                GameObject enemy = enemiesQueue[enemiesOfType[enemyTypeIndex].Type].Dequeue();
                enemy.SetActive(true);
                enemiesOfType[enemyTypeIndex].Number--;
                enemiesLeft--;
                activeEnemies++;
            }
            else {
                StopAllCoroutines();
                break;
            }
            yield return new WaitForSeconds(level.SecondsBetweenSpawns);
        }
        if (enemiesLeft > 0) {
            StartCoroutine(SpawnWave(level.SecondsBetweenWaves));
        }
    }

    private void InstantiateEnemies() {
        foreach (Enemies enemy in level.EnemiesOfType) {
            enemiesLeft += enemy.Number;
            enemiesQueue.Add(enemy.Type, new Queue<GameObject>());
            // Each type gets WaveSize instances, enough for a full wave made of that type alone.
            for (int i = 0; i < level.WaveSize; i++) {
                GameObject enemyGO = Instantiate(EnemyManager.Instance.sortedPrefabs[enemy.Type]);
                enemiesQueue[enemy.Type].Enqueue(enemyGO);
                if (enemyGO.GetComponent<EnemyController>()) {
                    enemyGO.GetComponent<EnemyController>().PreLoad();
                }
                else {
                    enemyGO.GetComponent<AsteroidController>().PreLoad();
                }
            }
        }
    }
}
