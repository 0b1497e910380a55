/*
 * One static BmobUnity client that every caller shares.
 */
using cn.bmob.api;

//服务器
public static class ServerManager
{
    public static BmobUnity bmobUnity = new BmobUnity();
}
