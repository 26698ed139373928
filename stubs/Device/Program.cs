// Stands in for the phone: its command line, `dotnet run --project stubs/Device -- [--tablet] [--android 10] [--data folder]`, then one command a line on standard input.
using System;
using Device;

var options = new PhoneOptions();
for (int i = 0; i < args.Length; i++)
{
    switch (args[i])
    {
        case "--tablet":
            options.Tablet = true;
            break;
        case "--android":
            options.Android = args[++i];
            break;
        case "--data":
            options.DataFolder = args[++i];
            break;
        default:
            Console.Error.WriteLine("usage: Device [--tablet] [--android 10] [--data folder]");
            return 2;
    }
}
Phone phone = Phone.Start(options, Console.WriteLine);
string line;
while (phone.Running && (line = Console.ReadLine()) != null)
{
    if (line.Trim().Length == 0)
    {
        continue;
    }
    Console.WriteLine("> " + line.Trim());
    phone.Run(line);
}
return 0;
