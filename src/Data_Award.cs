/// <summary>
/// One award's id, resource, type, description and description link.
/// </summary>
public class Data_Award
{
	public string award_id;
	public string award_res;
	public string award_type;
	public string award_desc;
	public string award_desc_url;
}
