/*
 * Serializable record pairing an enemy count with its EnemyType.
 */
using UnityEngine;
using System;

[Serializable]
public class Enemies
{
    public int Number;
    public EnemyType Type;

    public Enemies (int numberOfEnemys, EnemyType typeOfEnemies)
    {
        Number = numberOfEnemys;
        Type = typeOfEnemies;
    }
}
