/*
 * Callback signatures taking two or three pointer-sized unsigned integers.
 */
using System;

namespace RFIDLIB
{
    public delegate void RFIDLIB_EVENT_CALLBACK(UIntPtr wparam, UIntPtr lparam);
    public delegate void RFID_EVENT_CALLBACK_NEW(UIntPtr inParam, UIntPtr wparam, UIntPtr lparam);
}
