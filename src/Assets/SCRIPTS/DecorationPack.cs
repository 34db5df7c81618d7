using UnityEngine;

[System.Serializable]
public class DecorationPack
{
  public int[] Grass;
  public Color GrassTint;
  public int[] Flowers;
  public Color FlowersTint;
  public int[] Trees;
  public Color LeavesTint;
  public int[] Stone;
  public Color StoneTint;
}
