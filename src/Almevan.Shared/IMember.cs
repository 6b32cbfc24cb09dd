/*
 * A comparable member with display text and a ValueMember that is itself an IMember.
 */
using System;

namespace Almevan.Shared
{
    public interface IMember : IComparable
    {
        string DisplayMember { get; }

        IMember ValueMember { get; }
    }
}
