/*
 * Holds one session's lives, score, level and username. Both constructors start at 3 lives, score
 * 0 and level 1, and reset restores those three values while keeping the username. The setters
 * store values unchecked.
 */
using UnityEngine;

public class Player
{
    private int lives, score, level;
    private string username;

    public Player(string username)
    {
        this.lives = 3;
        this.score = 0;
        this.level = 1;
        this.username = username;
    }

    public Player()
    {
        this.lives = 3;
        this.score = 0;
        this.level = 1;
        this.username = "CodeRaider";
    }

    public void reset()
    {
        this.lives = 3;
        this.score = 0;
        this.level = 1;
    }
    public string getUsername()
    {
        return this.username;
    }

    public void setUsername(string username)
    {
        this.username = username;
    }
    public int getLevel()
    {
        return this.level;
    }

    public void setLevel(int level)
    {
        this.level = level;
    }

    public int getScore()
    {
        return this.score;
    }

    public void setScore(int score)
    {
        this.score = score;
    }

    public int getLives()
    {
        return this.lives;
    }

    public void setLives(int lives)
    {
        this.lives = lives; 
    }
}
