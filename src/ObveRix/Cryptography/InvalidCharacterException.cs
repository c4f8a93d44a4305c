/*
 * Signals an invalid argument with ArgumentException's default message and nothing added.
 */
using System;

namespace ObveRix.Cryptography
{
    class InvalidCharacterException:
        ArgumentException
    {
        public InvalidCharacterException()
            : base()
        {
        }
    }
}
