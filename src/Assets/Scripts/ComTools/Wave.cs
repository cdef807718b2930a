/// <summary>
/// Holds a wave number, a child wave number and a difficulty value that defaults to 100.
/// </summary>
public class WaveIndex : UnityEngine.MonoBehaviour
{
    public int Wave;
    public int ChildWave;
    public int Difficulty = 100;
}
