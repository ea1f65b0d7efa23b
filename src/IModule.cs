/// <summary>
/// Contract for a module that is set up and later uninstalled.
/// </summary>
public interface IModule
{
    void Setup();

    void Uninstall();
}
