/*
 * Checkpoint states: default, hit, bought, skipped, start, end, or bought before.
 */
using UnityEngine;


public enum checkpointState{stateDefault, stateHit, stateBought, stateSkipped, stateStart, stateEnd, stateBoughtBefore};
