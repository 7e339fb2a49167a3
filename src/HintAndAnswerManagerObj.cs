/*
 * Asset holding all hint-and-answer entries as one list.
 */
using UnityEngine;
using System.Collections.Generic;

public class HintAndAnswerManagerObj : ScriptableObject
{
    public List<HintAndAnswer> HintAndAnswerList = new List<HintAndAnswer>();
}
