/// <summary>
/// Record types describing downloadable bundles and which bundle and asset name each game resource
/// maps to.
/// </summary>
public class Data_Bundle
{
    public string bundle_md5;
    public string bundle_name;
    public string bundle_size;
    public string bundle_net_path;
    public string bundle_local_path;
    public string bundle_really_name;
    public int is_ardata;
}

public class Game_Res
{
    public string res_name;
    public string bundle_name;
    public string bundle_res_name;
}
