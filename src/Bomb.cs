/// <summary>
/// The bombs' shared particle pool
/// </summary>
public class Bomb
{
    public static Pool particlePool = new Pool();

    public static void ReturnBombParticle(AutoReturnBombParticle particle)
    {
        particlePool.Return(particle);
    }
}
