/*
 * Contract for objects carrying settable creation and last-update timestamps as DateTime values.
 */
using System;

namespace Common
{
    public interface ITimestampable
    {
        DateTime CreatedAt { get; set; }

        DateTime UpdatedAt { get; set; }
    }
}
