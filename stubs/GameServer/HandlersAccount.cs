// Stand-in for the game server's account handlers beyond login: the first class and nickname.
using System;
using System.Linq;
using protobuf;

public static partial class Handlers
{
	// 120: status 1 with the user holding the chosen body and nickname; 0 when not logged in, 2 for a body
	// that is no AbilitySheet row or an empty name (client: "名称不符合规定"), 3 for a nickname another user has.
	[Request(120)]
	static void ChooseBody(Session s, byte[] body)
	{
		Client120 req = Session.Read<Client120>(body);
		Server120 rep = new Server120();
		bool known = Store.config.ValueKind != System.Text.Json.JsonValueKind.Undefined
			&& Store.config.GetProperty("Abilitys").EnumerateArray().Any(a => a.GetProperty("Body").GetString() == req.body.ToString());
		lock (Store.accounts)
		{
			if (s.user == null) rep.status = 0;
			else if (!known || string.IsNullOrEmpty(req.nickname)) rep.status = 2;
			else if (Store.accounts.Values.Any(a => a.user != s.user && a.user.nickname == req.nickname)) rep.status = 3;
			else
			{
				s.user.body = req.body;
				s.user.nickname = req.nickname;
				if (!s.user.jbodys.Contains(req.body)) s.user.jbodys.Add(req.body);
				rep.status = 1; rep.user = s.user;
			}
		}
		Console.WriteLine("body " + req.body + " name " + req.nickname + " -> " + rep.status);
		s.Send(120, rep);
	}
}
