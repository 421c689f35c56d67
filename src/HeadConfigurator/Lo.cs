/*
 * A Device with no members of its own, used as a head controller's Lo.
 */
namespace HeadConfigurator
{
    public class Lo : Device
    {
    }
}
