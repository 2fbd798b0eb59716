/*
 * Declares an internal BoardState enum of nineteen board phases, along with two delegate types:
 * one callback takes a CEvent and the other takes nothing.
 */
using UnityEngine;

enum BoardState { Playing, Freeze, GameOver, Menu, WaitBSPopMain,
    WaitBSStayMain, GetReady, Go, TimeOver, TimeOverStay, TimeOverNewScorePreWait, TimeOverCheaterPreWait, TimeOverCheater,
    TimeOverLastPopup, WaitBSDropBegin, WaitBSPopBegin, WaitBSStayBegin, WaitBSPopTO, WaitBSStayTO};
public delegate void DataEventHandlerFunction (CEvent e);
public delegate void EventHandlerFunction ();
