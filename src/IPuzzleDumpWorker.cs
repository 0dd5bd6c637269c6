/// <summary>
/// Worker contract with a start step and a matching destroy step.
/// </summary>
public interface IPuzzleDumpWorker
{
    void Start();
    void Destroy();
}
