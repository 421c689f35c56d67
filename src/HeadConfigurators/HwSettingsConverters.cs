/*
 * Translates small 1-based indices into Glen.ConnectorId members or channel letters, and throws
 * ArgumentException for any index, direction or orientation that has no mapping. Each method is an
 * independent switch with no shared state, so calls can happen in any order. The connector methods
 * accept only indices 1 through 8. The CIU LF and MMW methods also pick among variants of the same
 * port by direction or orientation.
 */
using System;

namespace HeadConfigurators
{
    /// <summary>
    /// Used only by GetMmwConnectorId: None selects the plain MMWn member, while In and Out select
    /// the MMWn_In and MMWn_Out members.
    /// </summary>
    public enum ConnectorOrientation
    {
        In,
        Out,
        None
    }

    /// <summary>
    /// Helper class to handle conversions from integers to enums
    /// </summary>
    public static class EnumsAndConverters
    {
        /// <summary>
        /// Only 1–8 are accepted even though ConnectorId defines C1 to C16, so GetUxmConnectorId(9)
        /// throws. Index n maps to Cn, for example 3 becomes C3.
        /// </summary>
        public static Glen.ConnectorId GetUxmConnectorId(int i)
        {
            switch (i)
            {
                case 1: return Glen.ConnectorId.C1;
                case 2: return Glen.ConnectorId.C2;
                case 3: return Glen.ConnectorId.C3;
                case 4: return Glen.ConnectorId.C4;
                case 5: return Glen.ConnectorId.C5;
                case 6: return Glen.ConnectorId.C6;
                case 7: return Glen.ConnectorId.C7;
                case 8: return Glen.ConnectorId.C8;
                default:
                    throw new ArgumentException(String.Format("Unrecognized/Unsupported Uxm Connector Id creation attempt, id = {0}", i));
            }
        }

        /// <summary>
        /// Indices count ports in A/B pairs: odd i gives side A and even i gives side B, with pair
        /// number (i+1)/2. For example, i=3 with TX gives CIU1_2A_TX, and i=4 with RX gives
        /// CIU1_2B_RX. Only TX and RX are mapped, so TXRX or None falls through to the exception.
        /// </summary>
        public static Glen.ConnectorId GetCiuLfConnectorId(int i, Glen.Direction d)
        {
            switch (i)
            {
                case 1:
                    if (d == Glen.Direction.TX) { return Glen.ConnectorId.CIU1_1A_TX; }
                    else if (d == Glen.Direction.RX) { return Glen.ConnectorId.CIU1_1A_RX; }
                    // Leaving the switch instead of throwing inside it sends every unmapped case
                    // to the single throw below, which reports both the index and the direction.
                    break;
                case 2:
                    if (d == Glen.Direction.TX) { return Glen.ConnectorId.CIU1_1B_TX; }
                    else if (d == Glen.Direction.RX) { return Glen.ConnectorId.CIU1_1B_RX; }
                    break;
                case 3:
                    if (d == Glen.Direction.TX) { return Glen.ConnectorId.CIU1_2A_TX; }
                    else if (d == Glen.Direction.RX) { return Glen.ConnectorId.CIU1_2A_RX; }
                    break;
                case 4:
                    if (d == Glen.Direction.TX) { return Glen.ConnectorId.CIU1_2B_TX; }
                    else if (d == Glen.Direction.RX) { return Glen.ConnectorId.CIU1_2B_RX; }
                    break;
                case 5:
                    if (d == Glen.Direction.TX) { return Glen.ConnectorId.CIU1_3A_TX; }
                    else if (d == Glen.Direction.RX) { return Glen.ConnectorId.CIU1_3A_RX; }
                    break;
                case 6:
                    if (d == Glen.Direction.TX) { return Glen.ConnectorId.CIU1_3B_TX; }
                    else if (d == Glen.Direction.RX) { return Glen.ConnectorId.CIU1_3B_RX; }
                    break;
                case 7:
                    if (d == Glen.Direction.TX) { return Glen.ConnectorId.CIU1_4A_TX; }
                    else if (d == Glen.Direction.RX) { return Glen.ConnectorId.CIU1_4A_RX; }
                    break;
                case 8:
                    if (d == Glen.Direction.TX) { return Glen.ConnectorId.CIU1_4B_TX; }
                    else if (d == Glen.Direction.RX) { return Glen.ConnectorId.CIU1_4B_RX; }
                    break;
            }
            // Reached for any index outside 1–8, or for a valid index whose direction is neither
            // TX nor RX.
            throw new ArgumentException(String.Format("Unrecognized/Unsupported CIU Connector Id creation attempt, id = {0}, direction = {1}", i, d));
        }

        /// <summary>
        /// Uses the same odd/even pairing as the LF method: 5 gives IF1_3A and 6 gives IF1_3B. The
        /// result is always an IF1_* member, never a CIU1_IF_* member.
        /// </summary>
        public static Glen.ConnectorId GetCiuIfConnectorId(int i)
        {
            switch (i)
            {
                case 1: return Glen.ConnectorId.IF1_1A;
                case 2: return Glen.ConnectorId.IF1_1B;
                case 3: return Glen.ConnectorId.IF1_2A;
                case 4: return Glen.ConnectorId.IF1_2B;
                case 5: return Glen.ConnectorId.IF1_3A;
                case 6: return Glen.ConnectorId.IF1_3B;
                case 7: return Glen.ConnectorId.IF1_4A;
                case 8: return Glen.ConnectorId.IF1_4B;
                default:
                    throw new ArgumentException(String.Format("Unrecognized/Unsupported CIU Connector Id creation attempt, id = {0}", i));
            }
        }

        /// <summary>
        /// Maps 1 to "A" and 2 to "B"; every other value, including 0, throws.
        /// </summary>
        public static string GetChannelLetter(int i)
        {
            switch (i)
            {
                case 1: return "A";
                case 2: return "B";
                default:
                    throw new ArgumentException(String.Format("Unrecognized/Unsupported Ciu Channel Id creation attempt, id = {0}", i));
            }
        }

        /// <summary>
        /// When no orientation is passed it defaults to None and returns MMW1–MMW8. For example,
        /// GetMmwConnectorId(2, ConnectorOrientation.In) returns MMW2_In, and GetMmwConnectorId(2)
        /// returns MMW2.
        /// </summary>
        public static Glen.ConnectorId GetMmwConnectorId(int i, ConnectorOrientation d = ConnectorOrientation.None)
        {
            switch (i)
            {
                case 1:
                    if (d == ConnectorOrientation.None) { return Glen.ConnectorId.MMW1; }
                    else if (d == ConnectorOrientation.In) { return Glen.ConnectorId.MMW1_In; }
                    else if (d == ConnectorOrientation.Out) { return Glen.ConnectorId.MMW1_Out; }
                    break;
                case 2:
                    if (d == ConnectorOrientation.None) { return Glen.ConnectorId.MMW2; }
                    else if (d == ConnectorOrientation.In) { return Glen.ConnectorId.MMW2_In; }
                    else if (d == ConnectorOrientation.Out) { return Glen.ConnectorId.MMW2_Out; }
                    break;
                case 3:
                    if (d == ConnectorOrientation.None) { return Glen.ConnectorId.MMW3; }
                    else if (d == ConnectorOrientation.In) { return Glen.ConnectorId.MMW3_In; }
                    else if (d == ConnectorOrientation.Out) { return Glen.ConnectorId.MMW3_Out; }
                    break;
                case 4:
                    if (d == ConnectorOrientation.None) { return Glen.ConnectorId.MMW4; }
                    else if (d == ConnectorOrientation.In) { return Glen.ConnectorId.MMW4_In; }
                    else if (d == ConnectorOrientation.Out) { return Glen.ConnectorId.MMW4_Out; }
                    break;
                case 5:
                    if (d == ConnectorOrientation.None) { return Glen.ConnectorId.MMW5; }
                    else if (d == ConnectorOrientation.In) { return Glen.ConnectorId.MMW5_In; }
                    else if (d == ConnectorOrientation.Out) { return Glen.ConnectorId.MMW5_Out; }
                    break;
                case 6:
                    if (d == ConnectorOrientation.None) { return Glen.ConnectorId.MMW6; }
                    else if (d == ConnectorOrientation.In) { return Glen.ConnectorId.MMW6_In; }
                    else if (d == ConnectorOrientation.Out) { return Glen.ConnectorId.MMW6_Out; }
                    break;
                case 7:
                    if (d == ConnectorOrientation.None) { return Glen.ConnectorId.MMW7; }
                    else if (d == ConnectorOrientation.In) { return Glen.ConnectorId.MMW7_In; }
                    else if (d == ConnectorOrientation.Out) { return Glen.ConnectorId.MMW7_Out; }
                    break;
                case 8:
                    if (d == ConnectorOrientation.None) { return Glen.ConnectorId.MMW8; }
                    else if (d == ConnectorOrientation.In) { return Glen.ConnectorId.MMW8_In; }
                    else if (d == ConnectorOrientation.Out) { return Glen.ConnectorId.MMW8_Out; }
                    break;
            }
            // Thrown for any index outside 1–8; the message reports only the index.
            throw new ArgumentException(String.Format("Unrecognized/Unsupported Head Connector Id creation attempt, id = {0}", i));
        }
    }
}
