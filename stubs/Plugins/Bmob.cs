// Stand-in for the Bmob backend SDK (cn.bmob.*): the server's clock is this machine's clock. No network.
using System;

namespace cn.bmob.exception
{
    public class BmobException : Exception { }
}

namespace cn.bmob.tools
{
    public class BmobInt
    {
        readonly int value;
        public BmobInt(int value) { this.value = value; }
        public int Get() { return value; }
    }
}

namespace cn.bmob.response
{
    public class TimeStampCallbackData
    {
        /// <summary>The server's time, in Unix seconds.</summary>
        public tools.BmobInt S;
    }
}

namespace cn.bmob.http
{
    public delegate void BmobCallback<T>(T response, exception.BmobException exception);
}

namespace cn.bmob.api
{
    public class BmobUnity
    {
        /// <summary>Answers with the current Unix time of this machine.</summary>
        public void Timestamp(http.BmobCallback<response.TimeStampCallbackData> callback)
        {
            int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            callback(new response.TimeStampCallbackData { S = new tools.BmobInt(now) }, null);
        }
    }
}
