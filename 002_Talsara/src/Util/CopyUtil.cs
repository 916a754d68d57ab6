/*
 * Makes deep copies by writing an object to memory with DataContractSerializer and reading it
 * back. Instance creates the single object on first access.
 */
using System.IO;
using System.Runtime.Serialization;

namespace Talsara.Util
{
    public class CopyUtil
    {
        private static CopyUtil s_oSingleton;

        private CopyUtil()
        {
        }

        public static CopyUtil Instance
        {
            get 
            {
                if (s_oSingleton == null)
                {
                    s_oSingleton = new CopyUtil();
                }

                return s_oSingleton;
            }
        }

        public T Copy<T>(T oSource)
        {
            MemoryStream oMemStr = new MemoryStream();

            DataContractSerializer oWriteSerializer = new DataContractSerializer(typeof(T));
            oWriteSerializer.WriteObject(oMemStr, oSource);

            // The stream must be rewound after writing. Otherwise ReadObject starts at the end and
            // finds no data.
            oMemStr.Seek(0, SeekOrigin.Begin);

            T oNewType = (T)oWriteSerializer.ReadObject(oMemStr);
            return oNewType;            
        }
    }
}
