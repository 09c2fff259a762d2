// A stand-in for CodeRaider's scores server, not the real one: GET /scores/get answers the ten highest scores, highest first,
// as a JSON array of {"username": ..., "score": ...}; POST /scores/save keeps a form's username and score, in memory only.
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

ScoresServer.build(args).Run();

public static class ScoresServer
{
    public static WebApplication build(string[] args)
    {
        WebApplication app = WebApplication.CreateBuilder(args).Build();
        List<(string username, int score)> scores = new List<(string username, int score)>();
        app.MapGet("/scores/get", () =>
        {
            lock (scores)
            {
                return scores.OrderByDescending(s => s.score).Take(10).Select(s => new { s.username, s.score }).ToList();
            }
        });
        app.MapPost("/scores/save", async (HttpRequest request) =>
        {
            IFormCollection form = await request.ReadFormAsync();
            lock (scores)
            {
                scores.Add((form["username"], int.Parse(form["score"])));
            }
        });
        return app;
    }
}
