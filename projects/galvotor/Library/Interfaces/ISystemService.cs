/*
 * Supplies the system date as a DateTimeOffset, keeping its UTC offset.
 */
using System;

namespace galvotor.Library.Interfaces
{
    public interface ISystemService
    {
        DateTimeOffset GetSystemDate();
    }
}
