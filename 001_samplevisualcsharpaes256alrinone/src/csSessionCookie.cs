/*
 * Keeps one session cookie string under the "Cookie" key of a hashtable. Storing null clears it,
 * and SessionCookieIsSet reports whether a value is present. The constants hold the response
 * header key and the ASP.NET session id cookie name.
 */
using System;
using System.Collections;

public class csSessionCookie
{
    public const string
        KEY_SET_COOKIE = "SET-COOKIE",  KEY_COOKIE_AUTH = "ASP.NET_SessionId";

    private Hashtable session_ident = new Hashtable();
    
    
    
    /**************************************************
     Cookie Data 를 Clear 하기 위해 "Cookie" 에 null 값을 지정
    **************************************************/
    public void ClearSessionCookie()
    {
        session_ident["Cookie"] = null;
    }
    public void SetSessionCookie(String s)
    {
        session_ident["Cookie"] = s;
    }
    public  Hashtable SessionCookie
    {
        get{ return session_ident;}
    }
    public string GetSessionCookie()
    {
        // "as string" returns null when the stored value is null or not a string.
        return session_ident["Cookie"] as string;
    }
    
    public bool SessionCookieIsSet
    {
        get{ return session_ident["Cookie"]==null ? false : true; }
    }
}
