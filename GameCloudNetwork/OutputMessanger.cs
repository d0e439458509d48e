/// <summary>
/// Routes log messages and selection prompts to delegates set once for the whole program. The
/// fields are static, so every subclass shares them, and a call does nothing when no delegate is
/// set. Callers here pass 1 on error paths and 2 for progress traces, and the short overloads
/// default type and popup time to 0.
/// </summary>
public class OutputMessanger
{
  //==============
  //delegate function
   
  protected static funcOutput m_onOutput = null;
  protected static funcShowSelectWindow m_showSelectWindow = null;
    
  public static void SetOutput(funcOutput func)
  { 
    m_onOutput = func; 
  }
  protected static void OutputMsg(string strMsg)
  {
    OutputMsg(strMsg , 0 );    
  }
  
  protected static void OutputMsg(string strMsg,int iType)
  {
    OutputMsg(strMsg,iType,0);    
  }
  protected static void OutputMsg(string strMsg,int iType,int iPopupTime)
  {
    if(m_onOutput!=null)
      m_onOutput(strMsg,iType,iPopupTime);    
  }

  public static void SetShowSelectWindow(funcShowSelectWindow func)
  {
    m_showSelectWindow = func;
  }
  protected static void ShowSelectWindow(string title , string Msg , string[] selectList , funcSelectEvent onSelectEvent)
  {
    if(m_showSelectWindow!=null)
      m_showSelectWindow(title, Msg , selectList , onSelectEvent);    
  }
}
public delegate void funcOutput(string strOutput, int iType, int iPopupTime);
public delegate void funcSelectEvent(int index);
public delegate void funcShowSelectWindow(string title, string Msg, string[] selectList, funcSelectEvent onSelectEvent);
