namespace SdaMinClient
{    
    /// <summary>
    /// Values rise from None, so a numeric threshold comparison includes every lower level.
    /// </summary>
    internal enum Level
    {
        None,        
        Error,      //  Log unexpected errors. Unexpected is defined as "a function is returning due to an error not anticipated by code logic"
        Debug,
        Info,
    }
}
