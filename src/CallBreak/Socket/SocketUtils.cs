/*
 * Error types for a socket error payload: CustomError adds an ErrorData holding a numeric code and
 * text.
 */
using BestHTTP.SocketIO.Events;
using UnityEngine;

namespace CallBreak.Socket
{
    [System.Serializable]
    public class CustomError : BestHTTP.SocketIO3.Error
    {
        public ErrorData data;

        public override string ToString()
        {
            // The ?. operators print empty code and content when data is null.
            return string.Format("[CusomError {0}, {1},{2}]", message, data?.code, data?.content);
        }
    }

    public class ErrorData
    {
        public int code;
        public string content;
    }
    
}
