/* the player: loads the game's scene as Unity would, then plays it from typed commands, one a line */
using System;

Player thePlayer = new Player();
string theLine;

thePlayer.Settle();
Console.Write(thePlayer.Screen());
while( ! thePlayer.RefQuit() && ((theLine = Console.ReadLine()) != null))
{
	Console.Write(thePlayer.Command(theLine));
}
