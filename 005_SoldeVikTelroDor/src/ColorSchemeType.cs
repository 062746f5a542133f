/*
 * Twelve serializable color schemes: each of six hues has a light value, always even, followed by
 * its dark value at the next odd number.
 */
using System;

namespace SoldeVik.TelroDor
{
  [Serializable]
  public enum ColorSchemeType
  {
    Light_Blue = 0,
    Dark_Blue = 1,
    Light_Brown = 2,
    Dark_Brown = 3,
    Light_Steel = 4,
    Dark_Steel = 5,
    Light_Green = 6,
    Dark_Green = 7,
    Light_MidnightBlue = 8,
    Dark_MidnightBlue = 9,
    Light_Olive = 10,
    Dark_Olive = 11,
  }
}
