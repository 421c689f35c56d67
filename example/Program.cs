/*
 * Command-line entry point that picks a configurator by its first argument and passes it the
 * output path from the second. The argument "e7770" selects the count form, and any other value is
 * read as the ciu form. An ArgumentException gives exit code 1, with its message on standard
 * error; a normal run returns 0.
 */
using System;
using System.Linq;
using HeadConfigurator;

namespace Example
{
    /// <summary>
    /// Writes one configuration file as a caller would:
    /// e7770 FILE NUMHEADS NUMDUTIFS NUMDEVICESPERCHANNELCARD, or
    /// ciu FILE MODEL,VISA,LOMODEL,LOVISA [MODEL,VISA,LOMODEL,LOVISA ...].
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                if (args[0] == "e7770")
                {
                    // The three integers go to Config in this order: heads, DUT interfaces,
                    // devices per channel card.
                    new E7770HeadConfigurator(args[1]).Config(int.Parse(args[2]), int.Parse(args[3]), int.Parse(args[4]));
                }
                else
                {
                    // The query is lazy, so each argument is split only when Config enumerates
                    // heads. For example, "HC,H0,LO,L" gives Model HC, VisaAddress H0 and an Lo
                    // with model LO at L.
                    var heads = args.Skip(2).Select(a => a.Split(',')).Select(p => new HeadController
                    {
                        Model = p[0],
                        VisaAddress = p[1],
                        Lo = new Lo {Model = p[2], VisaAddress = p[3]}
                    });
                    new UCiuHeadConfigurator(args[1]).Config(heads);
                }
            }
            catch (ArgumentException e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
            return 0;
        }
    }
}
