using System;
using System.Security.Cryptography;
using System.Text;

namespace SoldeVik.TelroDor.Internal;

internal static class MachineInfo
{
    public static int edm() => BitConverter.ToInt32(SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName)), 0);

    public static int GetId() => edm();
}
