/*
 * The mixer groups that AudioManager plays through, each with its own volume.
 */
public enum AudioType
{
    Bgm,
    Se,
    Voice,
    UI,
    Se_3D,
}
