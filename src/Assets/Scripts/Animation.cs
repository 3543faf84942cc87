/*
 * Lists the actions a character can be in, from idle to death.
 */
using UnityEngine;

namespace TalroDor.TelmeRo
{
    public enum Action
    {
        Idle,
        Walk,
        Run,
        Shoot,
        Flinch,
        Death
    }
}
