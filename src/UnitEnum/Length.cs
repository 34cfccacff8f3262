using UnityEngine;

// wz2d, db값은 언어 종류 하나로 되어있는데,
// text는  full, short 로 따로 기입이 되어있음으로
// full, short 구분을 하기 위해서 필요함
namespace UnitEnum
{
    public enum Length
    {
        /// <summary>
        /// Full is 0 and Short is 1.
        /// </summary>
        Full,
        Short,
    }
}
