/*
 * Declares several check-state enums whose members run none = 0, wait, got, done, some adding
 * error or noupdate. SlideDir and eCheckResult instead set every value explicitly.
 */
using UnityEngine;
using AnimationOrTween;

public enum eCheckUserPlayedTimes
{
    none = 0,
    wait,
    got,
    done,
    error
}

public enum eCheckActive
{
    none = 0,
    wait,
    got,
    done
}

public enum eCheckBonus
{
    none = 0,
    wait,
    got,
    done
}

public enum SlideDir
{
    Forward = 0,
    Backward = 1,
    Left = 2
}

public enum eCheckResult
{
    unknowen = 0,
    passed = 1,
    takened = 2,
    weighing = 3
}

public enum eCheckGameVersion
{
    none = 0,
    wait,
    got,
    done,
    error
}

public enum eCheckDataUpdate
{
    none = 0,
    wait,
    got,
    done,
    error,
    noupdate
}
