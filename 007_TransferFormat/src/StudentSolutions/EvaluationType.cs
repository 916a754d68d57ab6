/*
 * Lists evaluation kinds: none, external or automatic, with None being zero.
 */
using System;

// Type of evaluation
namespace TransferFormat.StudentSolutions
{
    public enum EvaluationType
    {
        None,
        External,
        Automatic
    }
}
