/*
 * Base type that gives each instrument a model name and a VISA address.
 */
namespace HeadConfigurator
{
    public abstract class Device
    {
        public string Model { get; set; }
        public string VisaAddress { get; set; }
    }
}
