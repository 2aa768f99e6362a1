using System;
using System.Threading;
using SolveVia.Branevio.Velreza;

// Board 0: open it, set an output of each kind, sync, read what came back, then run the
// background sync for a moment.
var board = Velreza.Instances[0];
board.Open();

Console.WriteLine($"Firmware {board.FirmwareVersion}, hardware {board.HardwareVersion}");
Console.WriteLine($"Modules: {board.DigitalOutputModules.Count} digital output, " +
                  $"{board.DigitalInputModules.Count} digital input, " +
                  $"{board.AnalogOutputModules.Count} analog output, " +
                  $"{board.AnalogInputModules.Count} analog input");

board.DigitalOutputModules[0].Channels[0].State = true;
board.AnalogOutputModules[0].Channels[0].Voltage = 2.5f;
board.Sync();

Console.WriteLine($"Digital input state: 0x{board.DigitalInputModules[0].State:X4}");
Console.WriteLine($"Analog input voltage: {board.AnalogInputModules[0].Channels[0].Voltage:F3} V");

var synced = 0;
board.BackgroundSync.Synced += _ => Interlocked.Increment(ref synced);
board.BackgroundSync.Start();
Thread.Sleep(100);
board.BackgroundSync.Stop();
Console.WriteLine($"Synced events in 100 ms: {synced}");

board.Close();
