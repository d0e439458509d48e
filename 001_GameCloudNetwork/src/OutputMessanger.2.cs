public delegate void funcOutput(string strOutput, int iType, int iPopupTime);
public delegate void funcSelectEvent(int index);
public delegate void funcShowSelectWindow(string title, string Msg, string[] selectList, funcSelectEvent onSelectEvent);
