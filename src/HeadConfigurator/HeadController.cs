/*
 * A Device that also carries the Lo that UCiuHeadConfigurator groups heads by.
 */
namespace HeadConfigurator
{
    public class HeadController : Device
    {
        public Lo Lo { get; set; }
    }
}
