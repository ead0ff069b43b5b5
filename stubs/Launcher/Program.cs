// The launcher of the stand-in device: installs the app on a fresh Phone, launches it and prints
// what its screen shows.
using System;
using StandIn;

var phone = new Phone();
phone.Install(typeof(PoultryButlerApp.Droid.MainActivity).Assembly);
phone.Launch();
Console.WriteLine(phone.Screen());
