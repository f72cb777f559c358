/*
 * Config for EnemyProductAffect: the x and z spawn ranges given as start and length, the unit
 * names to pick from at random, and how many units to spawn.
 */
using System.Collections.Generic;
using GS2;
using UnityEngine;

public class EnemyProductCD : AffectConfigData
{
  public RangeInt width = new RangeInt(10, 20);
  public RangeInt depth = new RangeInt(10, 20);

  public List<string> enemyUnitPName = new List<string>();

  public int num = 5;
  public EnemyProductCD()
  {
      typeName = "EnemyProductAffect";
  }
    
}
