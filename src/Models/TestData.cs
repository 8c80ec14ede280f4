/*
 * Stores color-to-result measurements as two parallel arrays marked for data-contract
 * serialization, and rebuilds the dictionary from them on demand.
 */
using Avalonia.Media;

using SolroVan.LuminanceMeter;

using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace CalibrateInstrument.Models
{
    [DataContract]
    internal class TestData
    {
        [DataMember]
        public Color[] Colors { get; set; } = [];

        [DataMember]
        public RawResult[] RawResults { get; set; } = [];

        public TestData()
        {

        }

        public TestData(Dictionary<Color, RawResult> data)
        {
            // Both Selects enumerate the same unmodified dictionary, so Colors[i] always pairs
            // with RawResults[i].
            Colors = data.Select(x => x.Key).ToArray();
            RawResults = data.Select(x => x.Value).ToArray();
        }

        public Dictionary<Color, RawResult> ToDictionary()
        {
            Dictionary<Color, RawResult> data = [];
            // Arrays of unequal length cannot be paired back up. A repeated color makes Add throw
            // ArgumentException.
            if(Colors.Length != RawResults.Length)
            {
                throw new InvalidDataContractException();
            }
            for(int i = 0;i < Colors.Length;++i)
            {
                data.Add(Colors[i], RawResults[i]);
            }
            return data;
        }
    }
}
