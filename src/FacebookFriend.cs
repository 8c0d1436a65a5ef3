using System.Collections.Generic;

// The Graph's data that FacebookManager reads with LitJson, named as the Graph's JSON names its fields.
public class FacebookFriend {
	public string id;
	public string name;
}

public class FacebookListFriend {
	public List<FacebookFriend> data;
}

public class FacebookPlayed {
	public FacebookFriend user;
	public int score;
}

public class FacebookListPlayed {
	public List<FacebookPlayed> data;
}
