/*
 * Holds two registry root-key handle values as UIntPtr fields.
 */
using System;

namespace Brividor.VelriTra.Registry
{
    public static class RegHive
    {
        public static UIntPtr HKEY_LOCAL_MACHINE = new UIntPtr(0x80000002u);

        public static UIntPtr HKEY_CURRENT_USER = new UIntPtr(0x80000001u);
    }
}
