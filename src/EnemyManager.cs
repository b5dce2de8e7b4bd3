/*
 * Builds on Start a lookup from enemy type to prefab by parsing each prefab's name
 * case-insensitively as an EnemyType; a name matching no value, or two prefabs of one type,
 * throws.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class EnemyManager : Singleton<EnemyManager> {
    public SortedList<EnemyType, GameObject> sortedPrefabs;

    public GameObject[] enemiesPrefab;

    void Start() {
        sortedPrefabs = new SortedList<EnemyType, GameObject>();
        foreach (GameObject enemy in enemiesPrefab) {
            sortedPrefabs.Add(ParseEnum<EnemyType>(enemy.name), enemy);
        }
    }

    public static T ParseEnum<T>(string value) {
        return (T)Enum.Parse(typeof(T), value, true);
    }
}
