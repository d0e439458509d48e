/*
 * Serializable enums for music, demo actions, event objects, game modes, stages and skill paths;
 * GameStage counts from 0 except UnKnown, which is fixed at 99.
 */
using System;

[Serializable]
public enum BGM_LIST
{
    BGM_LOGIN,
    BGM_MAIN
}

[Serializable]
public enum DemoAction
{
    Move_Right,
    Move_Left,
    Jump,
    Nothing
}

[Serializable]
public enum EventObjList
{
    RateUs
}

[Serializable]
public enum GameMode
{
    Normal,
    Rush,
    Bike,
    Present
}

[Serializable]
public enum GameStage
{
    Loading,
    Run,
    Openning,
    Ending,
    Fight,
    FinalChance,
    Start,
    Wanted,
    Present,
    UnKnown = 99
}

[Serializable]
public enum SkillLocus
{
    Line,
    Fall,
    Mask
}
