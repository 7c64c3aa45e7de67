#!/usr/bin/env bash
# Starts the app on this machine: the venue API stand-in at https://localhost:5002/ and the web host
# stand-in for the phone at http://localhost:5000/. Ctrl+C stops both.
set -euo pipefail
cd "$(dirname "$0")"

# The app calls the venue API over HTTPS with the ASP.NET Core development certificate. Trust on
# Linux is partial (exit code 4), which is enough once SSL_CERT_DIR lists the trusted folder.
dotnet dev-certs https --trust || [ $? -eq 4 ]
export SSL_CERT_DIR="$HOME/.aspnet/dev-certs/trust:${SSL_CERT_DIR:-/etc/ssl/certs}"

dotnet build stubs/VenueApi
dotnet build stubs/TheaterApp.WebHost

trap 'kill $(jobs -p) 2>/dev/null' EXIT
trap 'exit 130' INT TERM
(cd stubs/VenueApi/bin/Debug/net10.0 && exec dotnet VenueApi.dll) &
(cd stubs/TheaterApp.WebHost/bin/Debug/net10.0 && exec dotnet TheaterApp.WebHost.dll) &

echo "Open http://localhost:5000/ in a browser."
wait
